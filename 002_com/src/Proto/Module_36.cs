/*
 * Six request writers, and five of them write nothing to msdata. Only write_36_13 has a body,
 * which is a single page byte.
 */
namespace Proto{
	public class Module_36{
		public Module_36(){
		}
		
		public static void write_36_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_36_4(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_36_5(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_36_6(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_36_10(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// page is a byte, so pages above 255 cannot be sent: (byte)256 wraps to 0.
		/// </summary>
		public static void write_36_13(System.IO.MemoryStream msdata,byte page){
			proto_util.writeUByte(msdata,page);
		}
	}
}
