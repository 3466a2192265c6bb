/*
 * Serializable data holder for a header whose BillNo matches the BillNo of its SCM_transfersChild
 * lines. It also holds sending and receiving store and area codes, sender, bill date, remark and
 * an integer State. Properties are plain get and set over private fields with no validation.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// SCM_transfersMain:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SCM_transfersMain
	{
		public SCM_transfersMain()
		{}
		#region Model
		/// <summary>
		/// State has no meaning fixed in this class; the DAL example sets it to 1 before AddTrans,
		/// and a new instance holds null until it is set.
		/// </summary>
		private int? _state;
		private string _billno;
		private DateTime? _billdate;
		private string _sendstorecode;
		private string _sendarearcode;
		private string _sendman;
		private string _recivestorecode;
		private string _recivearearcode;
		private string _remark;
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
		/// ReciveStoreCode
		/// </summary>
		public string ReciveStoreCode
		{
			set{ _recivestorecode=value;}
			get{return _recivestorecode;}
		}
		/// <summary>
		/// ReciveArearCode
		/// </summary>
		public string ReciveArearCode
		{
			set{ _recivearearcode=value;}
			get{return _recivearearcode;}
		}
		/// <summary>
		/// Remark
		/// </summary>
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		#endregion Model

	}
}
