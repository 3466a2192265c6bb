using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// CY_LiuShui:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class CY_LiuShui
	{
		public CY_LiuShui()
		{}
		#region Model
		private string _lsh;
		private string _tingbh;
		private string _taibh;
		private DateTime? _starttime;
		/// <summary>
		/// LSH
		/// </summary>
		public string LSH
		{
			set{ _lsh=value;}
			get{return _lsh;}
		}
		/// <summary>
		/// TingBH
		/// </summary>
		public string TingBH
		{
			set{ _tingbh=value;}
			get{return _tingbh;}
		}
		/// <summary>
		/// TaiBH
		/// </summary>
		public string TaiBH
		{
			set{ _taibh=value;}
			get{return _taibh;}
		}
		/// <summary>
		/// StartTime
		/// </summary>
		public DateTime? StartTime
		{
			set{ _starttime=value;}
			get{return _starttime;}
		}
		#endregion Model

	}
}
