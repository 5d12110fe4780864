/*
 * Three request writers, all with empty bodies, so none of them adds anything to msdata.
 */
namespace Proto{
	public class Module_41{
		public Module_41(){
		}
		
		public static void write_41_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_41_2(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_41_3(System.IO.MemoryStream msdata){
			
		}
	}
}
