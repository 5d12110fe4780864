/*
 * Static writers for item, trump, pet and chat requests, each writing its arguments into msdata in
 * parameter order through proto_util, while several write nothing. The generic collections import
 * serves write_38_20, whose list PTrumpSet.writeLoop encodes after a type byte. Many methods share
 * a layout, such as a location byte plus a uint id, so the bytes alone do not show which method
 * wrote them. The order of the calls fixes the layout, and swapping two writes moves every later
 * field.
 */
using System.Collections.Generic;

namespace Proto{
	public class Module_38{
		public Module_38(){
		}
		
		public static void write_38_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_38_2(System.IO.MemoryStream msdata,uint trumpId){
			proto_util.writeUInt(msdata,trumpId);
		}
		
		/// <summary>
		/// location is written before id. write_38_4 writes the same sequence, so location 2 with
		/// id 1001 gives 2 then 1001 from either method.
		/// </summary>
		public static void write_38_3(System.IO.MemoryStream msdata,byte location,uint id){
			proto_util.writeUByte(msdata,location);
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_38_4(System.IO.MemoryStream msdata,byte location,uint id){
			proto_util.writeUByte(msdata,location);
			proto_util.writeUInt(msdata,id);
		}
		
		/// <summary>
		/// Adds a trailing index byte after the location and id prefix, so index can only range
		/// over 0–255.
		/// </summary>
		public static void write_38_5(System.IO.MemoryStream msdata,byte location,uint id,byte index){
			proto_util.writeUByte(msdata,location);
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,index);
		}
		
		/// <summary>
		/// isAutoBuy goes last through writeBool, after the pos byte.
		/// </summary>
		public static void write_38_6(System.IO.MemoryStream msdata,byte location,uint id,byte pos,bool isAutoBuy){
			proto_util.writeUByte(msdata,location);
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,pos);
			proto_util.writeBool(msdata,isAutoBuy);
		}
		
		public static void write_38_9(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_38_10(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// count is a ushort: a quantity of 70000 cast down arrives as 4464, so amounts above 65535
		/// cannot be expressed here.
		/// </summary>
		public static void write_38_11(System.IO.MemoryStream msdata,byte location,uint id,uint goodsId,ushort count){
			proto_util.writeUByte(msdata,location);
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUShort(msdata,count);
		}
		
		public static void write_38_12(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_38_14(System.IO.MemoryStream msdata,byte type){
			proto_util.writeUByte(msdata,type);
		}
		
		public static void write_38_15(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_38_17(System.IO.MemoryStream msdata,uint id){
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_38_18(System.IO.MemoryStream msdata,uint petId,uint petHp){
			proto_util.writeUInt(msdata,petId);
			proto_util.writeUInt(msdata,petHp);
		}
		
		public static void write_38_19(System.IO.MemoryStream msdata,uint petId){
			proto_util.writeUInt(msdata,petId);
		}
		
		/// <summary>
		/// The type byte comes before the list. PTrumpSet.writeLoop alone decides how the list is
		/// encoded, including how its length is written.
		/// </summary>
		public static void write_38_20(System.IO.MemoryStream msdata,byte type,List<PCustomDataType.PTrumpSet> list){
			proto_util.writeUByte(msdata,type);
			PCustomDataType.PTrumpSet.writeLoop(msdata,list);
		}
		
		public static void write_38_21(System.IO.MemoryStream msdata,uint id,byte chatType){
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,chatType);
		}
		
		/// <summary>
		/// roleId is a ulong and is written first, ahead of the uint id.
		/// </summary>
		public static void write_38_22(System.IO.MemoryStream msdata,ulong roleId,uint id){
			proto_util.writeULong(msdata,roleId);
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_38_24(System.IO.MemoryStream msdata,byte group){
			proto_util.writeUByte(msdata,group);
		}
		
		/// <summary>
		/// id comes before name. write_38_26 writes the same two fields in the same order.
		/// </summary>
		public static void write_38_25(System.IO.MemoryStream msdata,uint id,string name){
			proto_util.writeUInt(msdata,id);
			proto_util.writeString(msdata,name);
		}
		
		public static void write_38_26(System.IO.MemoryStream msdata,uint id,string name){
			proto_util.writeUInt(msdata,id);
			proto_util.writeString(msdata,name);
		}
		
		public static void write_38_28(System.IO.MemoryStream msdata,uint id){
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_38_29(System.IO.MemoryStream msdata,uint id){
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_38_30(System.IO.MemoryStream msdata,uint id,byte pos){
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,pos);
		}
		
		public static void write_38_31(System.IO.MemoryStream msdata,uint id,byte pos){
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,pos);
		}
		
		public static void write_38_33(System.IO.MemoryStream msdata,uint id){
			proto_util.writeUInt(msdata,id);
		}
	}
}
