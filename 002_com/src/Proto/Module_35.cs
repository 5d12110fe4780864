/*
 * Static writers for buff and pet requests that write each argument into msdata in parameter order
 * through proto_util's typed writers. write_35_2 and write_35_4 start with the same type, objectId
 * and buffId fields, so the first three fields of both layouts line up.
 */
namespace Proto{
	public class Module_35{
		public Module_35(){
		}
		
		public static void write_35_1(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// actorType and actorId come last, after the skill fields. lvl is a ushort, so a wider
		/// level cast down wraps: (ushort)65536 arrives as 0.
		/// </summary>
		public static void write_35_2(System.IO.MemoryStream msdata,byte type,ulong objectId,uint buffId,ushort lvl,uint skillId,byte actorType,ulong actorId){
			proto_util.writeUByte(msdata,type);
			proto_util.writeULong(msdata,objectId);
			proto_util.writeUInt(msdata,buffId);
			proto_util.writeUShort(msdata,lvl);
			proto_util.writeUInt(msdata,skillId);
			proto_util.writeUByte(msdata,actorType);
			proto_util.writeULong(msdata,actorId);
		}
		
		public static void write_35_4(System.IO.MemoryStream msdata,byte type,ulong objectId,uint buffId){
			proto_util.writeUByte(msdata,type);
			proto_util.writeULong(msdata,objectId);
			proto_util.writeUInt(msdata,buffId);
		}
		
		public static void write_35_6(System.IO.MemoryStream msdata,uint buffId,uint hp,uint mp){
			proto_util.writeUInt(msdata,buffId);
			proto_util.writeUInt(msdata,hp);
			proto_util.writeUInt(msdata,mp);
		}
		
		/// <summary>
		/// type and opt are single bytes and can only hold 0–255. Each one sits ahead of a uint
		/// field.
		/// </summary>
		public static void write_35_7(System.IO.MemoryStream msdata,byte type,uint petId,byte opt,uint diff){
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,petId);
			proto_util.writeUByte(msdata,opt);
			proto_util.writeUInt(msdata,diff);
		}
	}
}
