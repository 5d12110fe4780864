/*
 * Writers where most requests carry no body and the rest send a single page byte or ushort id. No
 * method writes more than one field. write_55_6 and write_55_7 share the page layout, and
 * write_55_15, write_55_23 and write_55_24 share the single-ushort layout.
 */
namespace Proto{
	public class Module_55{
		public Module_55(){
		}
		
		public static void write_55_4(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_55_5(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// page is a byte, so (byte)256 arrives as 0.
		/// </summary>
		public static void write_55_6(System.IO.MemoryStream msdata,byte page){
			proto_util.writeUByte(msdata,page);
		}
		
		public static void write_55_7(System.IO.MemoryStream msdata,byte page){
			proto_util.writeUByte(msdata,page);
		}
		
		public static void write_55_8(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_55_10(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_55_13(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_55_14(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// fid is a ushort, limited to 0–65535.
		/// </summary>
		public static void write_55_15(System.IO.MemoryStream msdata,ushort fid){
			proto_util.writeUShort(msdata,fid);
		}
		
		public static void write_55_18(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_55_19(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_55_21(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_55_23(System.IO.MemoryStream msdata,ushort id){
			proto_util.writeUShort(msdata,id);
		}
		
		public static void write_55_24(System.IO.MemoryStream msdata,ushort id){
			proto_util.writeUShort(msdata,id);
		}
	}
}
