/*
 * Data holder for one file-share entry, holding a shared object's ID and type, the file's ID, and
 * creation and update times. Properties store and return their values unchanged.
 */
using System;	
  		    	 	
namespace TALTELIO.Belraro.Model
{		 
	public  class TB_PERSON_FILE_SHAREInfo
    {	
       		
		private   Decimal _share_obj_id;
		/// <summary>
		///对象ID
		/// </summary>
		public   Decimal SHARE_OBJ_ID
		{
			get{ return _share_obj_id; }
			set{ _share_obj_id=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		private   String _share_obj_type;
		/// <summary>
		/// 对象类型 
		/// </summary>
		public   String SHARE_OBJ_TYPE
		{
			get{ return _share_obj_type; }
			set{ _share_obj_type=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		private   Decimal _file_id;
		/// <summary>
		/// 文件ID
		/// </summary>
		public   Decimal FILE_ID
		{
			get{ return _file_id; }
			set{ _file_id=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		/// <summary>
		/// These times are nullable, unlike the folder entity's, so an unset time reads back as
		/// null, while the decimal IDs read 0 when unset.
		/// </summary>
		private   DateTime? _create_time;
		/// <summary>
		/// 创建时间
		/// </summary>
		public   DateTime? CREATE_TIME
		{
			get{ return _create_time; }
			set{ _create_time=value;}
		}	
		 	 	  		    	 	
		 	 	   
		 		
		private   DateTime? _upd_time;
		/// <summary>
		/// 更新时间
		/// </summary>
		public   DateTime? UPD_TIME
		{
			get{ return _upd_time; }
			set{ _upd_time=value;}
		}	
		 
         
		
		
	}  
}
