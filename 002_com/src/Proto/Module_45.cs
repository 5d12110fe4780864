/*
 * Payment request writers that write receipt, token, order and amount fields into msdata in
 * parameter order through proto_util. The generic collections import serves write_45_31, which
 * sends a list of order strings through writeLoopString. Four methods write nothing.
 */
using System.Collections.Generic;

namespace Proto{
	public class Module_45{
		public Module_45(){
		}
		
		public static void write_45_1(System.IO.MemoryStream msdata,string receipt){
			proto_util.writeString(msdata,receipt);
		}
		
		public static void write_45_2(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_45_3(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// The uint time value is written before the client flag, which goes through writeBool.
		/// </summary>
		public static void write_45_4(System.IO.MemoryStream msdata,uint tencentPayTime,bool clientPayFlag){
			proto_util.writeUInt(msdata,tencentPayTime);
			proto_util.writeBool(msdata,clientPayFlag);
		}
		
		public static void write_45_5(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_45_6(System.IO.MemoryStream msdata,uint pay){
			proto_util.writeUInt(msdata,pay);
		}
		
		/// <summary>
		/// token comes before order. Both go through writeString, so whatever reads the bytes must
		/// take the strings in this order.
		/// </summary>
		public static void write_45_7(System.IO.MemoryStream msdata,string token,string order){
			proto_util.writeString(msdata,token);
			proto_util.writeString(msdata,order);
		}
		
		/// <summary>
		/// The string orderId comes first and the uint money second.
		/// </summary>
		public static void write_45_30(System.IO.MemoryStream msdata,string orderId,uint money){
			proto_util.writeString(msdata,orderId);
			proto_util.writeUInt(msdata,money);
		}
		
		public static void write_45_31(System.IO.MemoryStream msdata,List<string> orderInfo){
			proto_util.writeLoopString(msdata,orderInfo);
		}
		
		public static void write_45_32(System.IO.MemoryStream msdata){
			
		}
	}
}
