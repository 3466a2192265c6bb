using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_InOutMain:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_InOutMain
	{
		public SCM_InOutMain()
		{}
		#region Model
		private int? _inoutclasscode;
		private string _deptcode;
		private string _personcode;
		private string _cuscode;
		private string _suppcode;
		private string _purordercode;
		private string _marker;
		private string _checkman;
		private string _keepman;
		private int? _kjyear;
		private string _billcode;
		private int? _period;
		private string _remark;
		private DateTime? _billdate;
		private string _storecode;
		private int? _inoutflag;
		private string _purcode;
		private int? _opercode;
		private string _operbillcode;
		private int? _chargeflag;
		/// <summary>
		/// InoutClassCode
		/// </summary>
		public int? InoutClassCode
		{
			set{ _inoutclasscode=value;}
			get{return _inoutclasscode;}
		}
		/// <summary>
		/// DeptCode
		/// </summary>
		public string DeptCode
		{
			set{ _deptcode=value;}
			get{return _deptcode;}
		}
		/// <summary>
		/// PersonCode
		/// </summary>
		public string PersonCode
		{
			set{ _personcode=value;}
			get{return _personcode;}
		}
		/// <summary>
		/// CusCode
		/// </summary>
		public string CusCode
		{
			set{ _cuscode=value;}
			get{return _cuscode;}
		}
		/// <summary>
		/// SuppCode
		/// </summary>
		public string SuppCode
		{
			set{ _suppcode=value;}
			get{return _suppcode;}
		}
		/// <summary>
		/// PurOrderCode
		/// </summary>
		public string PurOrderCode
		{
			set{ _purordercode=value;}
			get{return _purordercode;}
		}
		/// <summary>
		/// Marker
		/// </summary>
		public string Marker
		{
			set{ _marker=value;}
			get{return _marker;}
		}
		/// <summary>
		/// CheckMan
		/// </summary>
		public string CheckMan
		{
			set{ _checkman=value;}
			get{return _checkman;}
		}
		/// <summary>
		/// KeepMan
		/// </summary>
		public string KeepMan
		{
			set{ _keepman=value;}
			get{return _keepman;}
		}
		/// <summary>
		/// KjYear
		/// </summary>
		public int? KjYear
		{
			set{ _kjyear=value;}
			get{return _kjyear;}
		}
		/// <summary>
		/// BillCode
		/// </summary>
		public string BillCode
		{
			set{ _billcode=value;}
			get{return _billcode;}
		}
		/// <summary>
		/// Period
		/// </summary>
		public int? Period
		{
			set{ _period=value;}
			get{return _period;}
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
		/// InoutFlag
		/// </summary>
		public int? InoutFlag
		{
			set{ _inoutflag=value;}
			get{return _inoutflag;}
		}
		/// <summary>
		/// PurCode
		/// </summary>
		public string PurCode
		{
			set{ _purcode=value;}
			get{return _purcode;}
		}
		/// <summary>
		/// OperCode
		/// </summary>
		public int? OperCode
		{
			set{ _opercode=value;}
			get{return _opercode;}
		}
		/// <summary>
		/// OperBillCode
		/// </summary>
		public string OperBillCode
		{
			set{ _operbillcode=value;}
			get{return _operbillcode;}
		}
		/// <summary>
		/// ChargeFlag
		/// </summary>
		public int? ChargeFlag
		{
			set{ _chargeflag=value;}
			get{return _chargeflag;}
		}
		#endregion Model

	}
}
