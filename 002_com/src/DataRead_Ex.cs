/*
 * Decodes count-prefixed arrays from a MemoryStream for callers that read message fields. Each
 * one-dimensional reader takes one unsigned byte as the element count, allocates an array of that
 * size and fills it with that many values, each read by the matching proto_util reader. Each
 * two-dimensional reader reads an outer row count, then a count and the values for each row in
 * turn. Every method advances the shared stream position, so calls must follow the order in which
 * the fields were written.
 */
using System.IO;
using Proto;

	/// <summary>
	/// 自定义数据读取类
	/// </summary> 
	class DataRead_Ex {

		/// <summary>
		/// All readers are static and keep no state, so an instance has no use beyond what callers
		/// choose.
		/// </summary>
		public DataRead_Ex() {}

		// readLoopBool
		public static bool[] readLoopBool(MemoryStream data)
		{
			// The count is a byte, so an array holds 0 to 255 elements. A count of 0 returns an
			// empty array, not null.
			byte loop = proto_util.readUByte(data);
			bool[] _readLoopBool = new bool[loop];
			for (int i = 0; i < loop; i++) {
			   _readLoopBool[i] = proto_util.readBool(data);
			}
			
			return _readLoopBool;
		}
		
		// readLoopString
		public static string[] readLoopString(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			string[] _readLoopString = new string[loop];
			for (int i = 0; i < loop; i++) {
			   // Each string is decoded by proto_util.readString. Its length handling lives there
			   // and is separate from this element count.
			   _readLoopString[i] = proto_util.readString(data);
			}
			
			return _readLoopString;
		}
		
		// readLoopByte
		public static byte[] readLoopByte(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			byte[] _readLoopByte = new byte[loop];
			for (int i = 0; i < loop; i++) {
			   // Elements use the same unsigned byte reader as the count. The bytes 03 0A 0B 0C
			   // yield the array {10, 11, 12} and consume four bytes.
			   _readLoopByte[i] = proto_util.readUByte(data);
			}
			
			return _readLoopByte;
		}
		
		// readLoopShort
		public static short[] readLoopShort(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			short[] _readLoopShort = new short[loop];
			for (int i = 0; i < loop; i++) {
			   // Signed values, unlike readLoopUShort, which reads the same count prefix but
			   // unsigned elements.
			   _readLoopShort[i] = proto_util.readShort(data);
			}
			
			return _readLoopShort;
		}
		
		// readLoopInt
		public static int[] readLoopInt(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			int[] _readLoopInt = new int[loop];
			for (int i = 0; i < loop; i++) {
			   // The loop index is an int compared with the byte count, so it always reaches
			   // exactly loop iterations without wrapping.
			   _readLoopInt[i] = proto_util.readInt(data);
			}
			
			return _readLoopInt;
		}
		
		// readLoopUShort
		public static ushort[] readLoopUShort(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			ushort[] _readLoopUShort = new ushort[loop];
			for (int i = 0; i < loop; i++) {
			   _readLoopUShort[i] = proto_util.readUShort(data);
			}
			
			return _readLoopUShort;
		}
		
		// readLoopUInt
		public static uint[] readLoopUInt(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			uint[] _readLoopUInt = new uint[loop];
			for (int i = 0; i < loop; i++) {
			   _readLoopUInt[i] = proto_util.readUInt(data);
			}
			
			return _readLoopUInt;
		}
		
		// readLoopBool2
		public static bool[][] readLoopBool2(MemoryStream data)
		{
			// Outer count. Each row carries its own count, so the rows of the jagged array may
			// have different lengths.
			byte loop = proto_util.readUByte(data);
			bool[][] _readLoopBool2 = new bool[loop][];
			for (int i = 0; i < loop; i++) {
				// Per-row count read just before that row's values. The bytes 02 01 v 00 yield two
				// rows, the first with one value v and the second empty.
				byte loop2 = proto_util.readUByte(data);
				_readLoopBool2[i] = new bool[loop2];
				for (int j = 0; j < loop2; j++) {
					_readLoopBool2[i][j] = proto_util.readBool(data);
				}
			}
			
			return _readLoopBool2;
		}
		
		// readLoopString2
		public static string[][] readLoopString2(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			string[][] _readLoopString2 = new string[loop][];
			for (int i = 0; i < loop; i++) {
				// An empty inner row is stored as a zero-length array, so no entry of the result
				// is null.
				byte loop2 = proto_util.readUByte(data);
				_readLoopString2[i] = new string[loop2];
				for (int j = 0; j < loop2; j++) {
					_readLoopString2[i][j] = proto_util.readString(data);
				}
			}
			
			return _readLoopString2;
		}
		
		// readLoopByte2
		public static byte[][] readLoopByte2(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			byte[][] _readLoopByte2 = new byte[loop][];
			for (int i = 0; i < loop; i++) {
				byte loop2 = proto_util.readUByte(data);
				_readLoopByte2[i] = new byte[loop2];
				for (int j = 0; j < loop2; j++) {
					// Row bytes are read one at a time in the same order they sit in the stream.
					_readLoopByte2[i][j] = proto_util.readUByte(data);
				}
			}
			
			return _readLoopByte2;
		}
		
		// readLoopShort2
		public static short[][] readLoopShort2(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			short[][] _readLoopShort2 = new short[loop][];
			for (int i = 0; i < loop; i++) {
				byte loop2 = proto_util.readUByte(data);
				_readLoopShort2[i] = new short[loop2];
				for (int j = 0; j < loop2; j++) {
					_readLoopShort2[i][j] = proto_util.readShort(data);
				}
			}
			
			return _readLoopShort2;
		}
		
		// readLoopInt2
		public static int[][] readLoopInt2(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			int[][] _readLoopInt2 = new int[loop][];
			for (int i = 0; i < loop; i++) {
				byte loop2 = proto_util.readUByte(data);
				_readLoopInt2[i] = new int[loop2];
				for (int j = 0; j < loop2; j++) {
					// Integers are read row after row, each row completed before the next count is
					// read.
					_readLoopInt2[i][j] = proto_util.readInt(data);
				}
			}
			
			return _readLoopInt2;
		}
		
		// readLoopUShort2
		public static ushort[][] readLoopUShort2(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			ushort[][] _readLoopUShort2 = new ushort[loop][];
			for (int i = 0; i < loop; i++) {
				byte loop2 = proto_util.readUByte(data);
				_readLoopUShort2[i] = new ushort[loop2];
				for (int j = 0; j < loop2; j++) {
					_readLoopUShort2[i][j] = proto_util.readUShort(data);
				}
			}
			
			return _readLoopUShort2;
		}
		
		// readLoopUInt2
		public static uint[][] readLoopUInt2(MemoryStream data)
		{
			byte loop = proto_util.readUByte(data);
			uint[][] _readLoopUInt2 = new uint[loop][];
			for (int i = 0; i < loop; i++) {
				byte loop2 = proto_util.readUByte(data);
				_readLoopUInt2[i] = new uint[loop2];
				for (int j = 0; j < loop2; j++) {
					// Last element of the last row. The stream is then left at the first byte
					// after this array.
					_readLoopUInt2[i][j] = proto_util.readUInt(data);
				}
			}
			
			return _readLoopUInt2;
		}
	}
