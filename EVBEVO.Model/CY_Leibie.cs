/*
 * Carries two codes and a name as strings; nothing is checked on set, and because the class is
 * serializable its private fields make up its serialized form.
 */
using System;
namespace EVBEVO.Model
{
	/// <summary>
	/// CY_Leibie:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class CY_Leibie
	{
		public CY_Leibie()
		{}
		#region Model
		/// <summary>
		/// All three fields stay null until set, so a new instance has no codes.
		/// </summary>
		private string _bigcode;
		private string _smallcode;
		private string _smallname;
		/// <summary>
		/// BigCode
		/// </summary>
		public string BigCode
		{
			set{ _bigcode=value;}
			get{return _bigcode;}
		}
		/// <summary>
		/// SmallCode
		/// </summary>
		public string SmallCode
		{
			set{ _smallcode=value;}
			get{return _smallcode;}
		}
		/// <summary>
		/// SmallName
		/// </summary>
		public string SmallName
		{
			set{ _smallname=value;}
			get{return _smallname;}
		}
		#endregion Model

	}
}
