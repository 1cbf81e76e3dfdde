/*
 * Holds the values for one listed item: two flags, module numbers, author, subject, view and reply
 * counts, creation time and an Action string, each property passing straight to its private field.
 * The strings start null and the three ints start at 0.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    [Serializable()]
    public class JingDianZiInfo
    {
		/// <summary>
		/// IsUp and IsJing are strings, not bools, so the text is kept exactly as given, and any
		/// test of them is a string comparison in which case and spacing count.
		/// </summary>
		private string  isup;
        
		private string  isjing;
        
		private string  smodule;
        
		private string  fmodule;
        
		private string  _UserName;
        
		private string  _UserID;
        
		/// <summary>
		/// BlogID is an int starting at 0, so an instance with no id assigned cannot be told apart
		/// from one whose id really is 0.
		/// </summary>
		private int _BlogID;
        
		private string  subject;
        
		private int _ViewNum;
        
		private int _ReplyNum;
        
		/// <summary>
		/// CreateDateTime is text, so any ordering by it is a string ordering. For example, "9"
		/// sorts after "10" because the first characters compare first.
		/// </summary>
		private string _CreateDateTime;
        
		private string _Action;

		/// <summary>
		/// isup
		/// </summary>		
        public string IsUp
        {
            get{ return isup;}
            set{ isup=value;}
        }
		/// <summary>
		/// isjing
		/// </summary>		
        public string IsJing
        {
            get{ return isjing;}
            set{ isjing=value;}
        }
		/// <summary>
		/// smodule
		/// </summary>		
        public string Smodule
        {
            get{ return smodule;}
            set{ smodule=value;}
        }
		/// <summary>
		/// fmodule
		/// </summary>		
        public string Fmodule
        {
            get{ return fmodule;}
            set{ fmodule=value;}
        }
		/// <summary>
		/// UserName
		/// </summary>		
        public string UserName
        {
            get{ return _UserName;}
            set{ _UserName=value;}
        }
		/// <summary>
		/// UserID
		/// </summary>		
        public string UserID
        {
            get{ return _UserID;}
            set{ _UserID=value;}
        }
		/// <summary>
		/// BlogID
		/// </summary>		
        public int BlogID
        {
            get{ return _BlogID;}
            set{ _BlogID=value;}
        }
		/// <summary>
		/// Subject
		/// </summary>		
        public string Subject
        {
            get{ return subject;}
            set{ subject=value;}
        }
		/// <summary>
		/// ViewNum
		/// </summary>		
        public int ViewNum
        {
            get{ return _ViewNum;}
            set{ _ViewNum=value;}
        }
		/// <summary>
		/// ReplyNum
		/// </summary>		
        public int ReplyNum
        {
            get{ return _ReplyNum;}
            set{ _ReplyNum=value;}
        }
		/// <summary>
		/// CreateDateTime
		/// </summary>		
        public string CreateDateTime
        {
            get{ return _CreateDateTime;}
            set{ _CreateDateTime=value;}
        }
        public string Action
        {
            get{ return _Action;}
            set{ _Action=value;}
        }
    }
}
