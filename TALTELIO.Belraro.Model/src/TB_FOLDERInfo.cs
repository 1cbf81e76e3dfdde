/*
 * Data holder for one folder row, holding its identity and name, a parent folder link, library
 * type, object ID, visibility level and two timestamps. All properties are plain get/set with no
 * validation, and the parent link is only a decimal with no check that it matches any folder.
 */
using System;	
  		    	 	
namespace TALTELIO.Belraro.Model
{		 
	public  class TB_FOLDERInfo
    {	
       		
		private   Decimal _folder_id;
		/// <summary>
		/// 文件夹ID
		/// </summary>
		public   Decimal FOLDER_ID
		{
			get{ return _folder_id; }
			set{ _folder_id=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		private   String _folder_name;
		/// <summary>
		/// 文件夹名
		/// </summary>
		public   String FOLDER_NAME
		{
			get{ return _folder_name; }
			set{ _folder_name=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		private   Decimal _p_folder_id;
		/// <summary>
		/// 父文件夹ID
		/// </summary>
		public   Decimal P_FOLDER_ID
		{
			get{ return _p_folder_id; }
			set{ _p_folder_id=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		private   Decimal _obj_type;
		/// <summary>
		/// 0-项目库 1-共享库 2-个人库
		/// </summary>
		public   Decimal OBJ_TYPE
		{
			get{ return _obj_type; }
			set{ _obj_type=value;}
		}	
		 	 	  		    	 	
		 	 	   
		/// <summary>
		/// 预留
		/// </summary>
		private   Decimal _obj_id;		
		public   Decimal OBJ_ID
		{
			get{ return _obj_id; }
			set{ _obj_id=value;}
		}	
		 

        		
		private   Decimal _open_lvl;
		/// <summary>
		/// 权限等级 0-公开 1-组要小组可见 3-项目人员可见 
		/// </summary>
		public   Decimal OPEN_LVL
		{
			get{ return _open_lvl; }
			set{ _open_lvl=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		/// <summary>
		/// Both timestamps are non-nullable DateTime, so an instance whose times were never set
		/// reads back DateTime.MinValue rather than null; the decimal fields likewise read 0 when
		/// unset.
		/// </summary>
		private   DateTime _create_time;
		public   DateTime CREATE_TIME
		{
			get{ return _create_time; }
			set{ _create_time=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		private   DateTime _upd_time;
		public   DateTime UPD_TIME
		{
			get{ return _upd_time; }
			set{ _upd_time=value;}
		}	
		 
         
		
		
	}  
}
