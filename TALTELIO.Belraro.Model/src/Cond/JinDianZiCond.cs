/*
 * Holds a subject, an author name, message text, two integer module numbers, and a file path and
 * file name as plain properties, each passed straight through to its private field.
 */
using System;

namespace TALTELIO.Belraro.Model.Cond
{
    [Serializable()]
    public class JinDianZiCond
    {

		public JinDianZiCond()
		{
		}

		#region JingDianZiCondModel
		private string _subject;
		/// <summary>
		/// 主题
		/// </summary>
		public string subject
		{
			set { _subject = value; }
			get { return _subject; }
		}
		private string _username;
		/// <summary>
		/// 作者
		/// </summary>
		public string userName
		{
			set { _username = value; }
			get { return _username; }
		}
		/// <summary>
		/// The message property is backed by a field named _text, and binary serialization of this
		/// [Serializable] type records that field name, not the property name.
		/// </summary>
		private string _text;
		/// <summary>
		/// 描述
		/// </summary>
		public string message
		{
			set { _text = value; }
			get { return _text; }
		}
		/// <summary>
		/// int here, so an unset module reads as 0, while JingDianziQueryCond and JingDianZiInfo
		/// carry Smodule and Fmodule as strings.
		/// </summary>
		private int _smodule;
		/// <summary>
		/// 子模块
		/// </summary>
		public int smodule
		{
			set { _smodule = value; }
			get { return _smodule; }
		}
		private int _fmodule;
		/// <summary>
		/// 父模块
		/// </summary>
		public int fmodule
		{
			set { _fmodule = value; }
			get { return _fmodule; }
		}
		private string _filePath;
		/// <summary>
		/// 路径
		/// </summary>
		public string filePath
		{
			set { _filePath = value; }
			get { return _filePath; }
		}
		private string _fileName;
		/// <summary>
		/// 文件名
		/// </summary>
		public string fileName
		{
			set { _fileName = value; }
			get { return _fileName; }
		}

		#endregion
	}
}
