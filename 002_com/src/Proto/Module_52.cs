/*
 * Writers for requests aimed at a role and for paged lists. write_52_3 sends the most fields, and
 * three methods write nothing.
 */
namespace Proto{
	public class Module_52{
		public Module_52(){
		}
		
		/// <summary>
		/// Fields go ulong roleId, bool useGoods, the type byte, then the words string last. For
		/// example, roleId 42, useGoods true and type 1 write 42, true, 1 and then the text.
		/// </summary>
		public static void write_52_3(System.IO.MemoryStream msdata,ulong roleId,bool useGoods,byte type,string words){
			proto_util.writeULong(msdata,roleId);
			proto_util.writeBool(msdata,useGoods);
			proto_util.writeUByte(msdata,type);
			proto_util.writeString(msdata,words);
		}
		
		public static void write_52_4(System.IO.MemoryStream msdata,ulong roleId){
			proto_util.writeULong(msdata,roleId);
		}
		
		public static void write_52_6(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_52_7(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_52_8(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_52_10(System.IO.MemoryStream msdata,uint effectId,uint goodsId){
			proto_util.writeUInt(msdata,effectId);
			proto_util.writeUInt(msdata,goodsId);
		}
		
		/// <summary>
		/// type comes before page, and both are single bytes.
		/// </summary>
		public static void write_52_11(System.IO.MemoryStream msdata,byte type,byte page){
			proto_util.writeUByte(msdata,type);
			proto_util.writeUByte(msdata,page);
		}
	}
}
