/*
 * Holds the header of a bill: an ID and bill number, a date and a state, the sending store, area
 * and person, and the receiving department, type and person. Values pass through the accessors
 * unchanged, so nothing links the bill number to the ID or checks any code.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_InvocMain:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_InvocMain
	{
		public SCM_InvocMain()
		{}
		#region Model
		/// <summary>
		/// ID is a non-nullable long, so a new instance reports 0 until it is set, whereas the
		/// nullable State and BillDate report null.
		/// </summary>
		private long _id;
		private string _remark;
		/// <summary>
		/// Nothing here gives meaning to State values, and null and 0 are distinct.
		/// </summary>
		private int? _state;
		private string _billno;
		private DateTime? _billdate;
		private string _sendstorecode;
		private string _sendarearcode;
		private string _sendman;
		private string _recivedeptcode;
		private string _recivetype;
		private string _reciveman;
		/// <summary>
		/// ID
		/// </summary>
		public long ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// Remark
		/// </summary>
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		/// <summary>
		/// State
		/// </summary>
		public int? State
		{
			set{ _state=value;}
			get{return _state;}
		}
		/// <summary>
		/// BillNo
		/// </summary>
		public string BillNo
		{
			set{ _billno=value;}
			get{return _billno;}
		}
		/// <summary>
		/// BillDate
		/// </summary>
		public DateTime? BillDate
		{
			set{ _billdate=value;}
			get{return _billdate;}
		}
		/// <summary>
		/// SendStoreCode
		/// </summary>
		public string SendStoreCode
		{
			set{ _sendstorecode=value;}
			get{return _sendstorecode;}
		}
		/// <summary>
		/// SendArearCode
		/// </summary>
		public string SendArearCode
		{
			set{ _sendarearcode=value;}
			get{return _sendarearcode;}
		}
		/// <summary>
		/// SendMan
		/// </summary>
		public string SendMan
		{
			set{ _sendman=value;}
			get{return _sendman;}
		}
		/// <summary>
		/// ReciveDeptCode
		/// </summary>
		public string ReciveDeptCode
		{
			set{ _recivedeptcode=value;}
			get{return _recivedeptcode;}
		}
		/// <summary>
		/// ReciveType
		/// </summary>
		public string ReciveType
		{
			set{ _recivetype=value;}
			get{return _recivetype;}
		}
		/// <summary>
		/// ReciveMan
		/// </summary>
		public string ReciveMan
		{
			set{ _reciveman=value;}
			get{return _reciveman;}
		}
		#endregion Model

	}
}
