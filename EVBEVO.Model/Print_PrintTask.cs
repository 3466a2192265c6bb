/*
 * Holds one print task: a type, a print code, a count, a status, a time and the raw bytes to
 * print, all stored as given without checks.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// Print_PrintTask:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Print_PrintTask
	{
		public Print_PrintTask()
		{}
		#region Model
		private int? _modeltype;
		private string _printcode;
		private int? _taskcount;
		private int? _taskstatus;
		private DateTime? _tasktime;
		/// <summary>
		/// The setter keeps the array reference it is given, so the caller and this object share
		/// the same bytes, and a later change to that array also shows through PrintData.
		/// </summary>
		private byte[] _printdata;
		/// <summary>
		/// ModelType
		/// </summary>
		public int? ModelType
		{
			set{ _modeltype=value;}
			get{return _modeltype;}
		}
		/// <summary>
		/// PrintCode
		/// </summary>
		public string PrintCode
		{
			set{ _printcode=value;}
			get{return _printcode;}
		}
		/// <summary>
		/// TaskCount
		/// </summary>
		public int? TaskCount
		{
			set{ _taskcount=value;}
			get{return _taskcount;}
		}
		/// <summary>
		/// TaskStatus
		/// </summary>
		public int? TaskStatus
		{
			set{ _taskstatus=value;}
			get{return _taskstatus;}
		}
		/// <summary>
		/// TaskTime
		/// </summary>
		public DateTime? TaskTime
		{
			set{ _tasktime=value;}
			get{return _tasktime;}
		}
		/// <summary>
		/// PrintData
		/// </summary>
		public byte[] PrintData
		{
			set{ _printdata=value;}
			get{return _printdata;}
		}
		#endregion Model

	}
}
