/*
 * Serializable data holder for one record with twelve values: Marker and MarkDate, accounting year
 * and period, bill number and date, store and area codes, and four person fields. Each property is
 * a bare get and set over its own private field. There are no checks, defaults or links between
 * values, so any combination is accepted, including all null.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_TrukMain:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_TrukMain
	{
		public SCM_TrukMain()
		{}
		#region Model
		private string _marker;
		/// <summary>
		/// Both dates are nullable as well and start as null.
		/// </summary>
		private DateTime? _markdate;
		/// <summary>
		/// Year and period are int? rather than int, so a new instance starts with null for them,
		/// not 0, and callers must test HasValue before doing arithmetic.
		/// </summary>
		private int? _kjyear;
		private int? _period;
		private string _billno;
		private DateTime? _billdate;
		private string _storecode;
		private string _areacode;
		private string _keepman;
		private string _turkperson1;
		private string _turkperson2;
		private string _responsible;
		/// <summary>
		/// Marker
		/// </summary>
		public string Marker
		{
			set{ _marker=value;}
			get{return _marker;}
		}
		/// <summary>
		/// MarkDate
		/// </summary>
		public DateTime? MarkDate
		{
			set{ _markdate=value;}
			get{return _markdate;}
		}
		/// <summary>
		/// KJYear
		/// </summary>
		public int? KJYear
		{
			set{ _kjyear=value;}
			get{return _kjyear;}
		}
		/// <summary>
		/// period
		/// </summary>
		public int? period
		{
			set{ _period=value;}
			get{return _period;}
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
		/// StoreCode
		/// </summary>
		public string StoreCode
		{
			set{ _storecode=value;}
			get{return _storecode;}
		}
		/// <summary>
		/// AreaCode
		/// </summary>
		public string AreaCode
		{
			set{ _areacode=value;}
			get{return _areacode;}
		}
		/// <summary>
		/// keepman
		/// </summary>
		public string keepman
		{
			set{ _keepman=value;}
			get{return _keepman;}
		}
		/// <summary>
		/// turkPerson1
		/// </summary>
		public string turkPerson1
		{
			set{ _turkperson1=value;}
			get{return _turkperson1;}
		}
		/// <summary>
		/// turkPerson2
		/// </summary>
		public string turkPerson2
		{
			set{ _turkperson2=value;}
			get{return _turkperson2;}
		}
		/// <summary>
		/// responsible
		/// </summary>
		public string responsible
		{
			set{ _responsible=value;}
			get{return _responsible;}
		}
		#endregion Model

	}
}
