/*
 * Red-packet request writers: one sends a new packet's fields, several send a packetId, and others
 * send a page byte. write_54_4, write_54_5 and write_54_9 all write one uint packetId, and
 * write_54_7 and write_54_8 both write one page byte, so equal bytes can come from different
 * methods.
 */
namespace Proto{
	public class Module_54{
		public Module_54(){
		}
		
		public static void write_54_1(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// money is a uint but packetNum is a byte, so at most 255 packets fit. blessWords is
		/// written last, as a string.
		/// </summary>
		public static void write_54_2(System.IO.MemoryStream msdata,byte type,uint money,byte packetNum,string blessWords){
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,money);
			proto_util.writeUByte(msdata,packetNum);
			proto_util.writeString(msdata,blessWords);
		}
		
		public static void write_54_4(System.IO.MemoryStream msdata,uint packetId){
			proto_util.writeUInt(msdata,packetId);
		}
		
		public static void write_54_5(System.IO.MemoryStream msdata,uint packetId){
			proto_util.writeUInt(msdata,packetId);
		}
		
		public static void write_54_6(System.IO.MemoryStream msdata,uint packetId,byte page){
			proto_util.writeUInt(msdata,packetId);
			proto_util.writeUByte(msdata,page);
		}
		
		public static void write_54_7(System.IO.MemoryStream msdata,byte page){
			proto_util.writeUByte(msdata,page);
		}
		
		public static void write_54_8(System.IO.MemoryStream msdata,byte page){
			proto_util.writeUByte(msdata,page);
		}
		
		public static void write_54_9(System.IO.MemoryStream msdata,uint packetId){
			proto_util.writeUInt(msdata,packetId);
		}
	}
}
