using System;
using System.Runtime.InteropServices;

namespace Seldavik.Api.Utils
{
  /// <summary>
  /// This class provides methods to serialize and deserialize structs.
  /// </summary>
  public static class StructConverter
  {
    /// <summary>
    /// This method converts the byte array to a struct instance of the given type T.
    /// </summary>
    /// <typeparam name="T">The type of the returned struct</typeparam>
    /// <param name="bytes">The byte buffer</param>
    /// <returns>The struct instance</returns> 
    public static T BytesToStruct<T>(byte[] bytes) where T : struct
    {
      T str = new T();

      // Pinning stops the garbage collector from moving the array while its address is read.
      GCHandle gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
      try
      {
        str = (T)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(),
                                  typeof(T));
      }
      finally
      {
        // Freed in finally so the array is not left pinned when marshaling throws.
        gcHandle.Free();
      }
      return str;
    }

    /// <summary>
    /// This method converts the struct instance to a byte array.
    /// </summary>
    /// <typeparam name="T">The type of the object passes as a parameter</typeparam>
    /// <param name="data">The struct instance containing the data</param>
    /// <returns>The byte array</returns> 
    public static byte[] StructToBytes<T>(T data) where T : struct
    {
      // Marshal.SizeOf gives the unmanaged size, including layout padding, which can differ from
      // the managed size.
      byte[] rawData = new byte[Marshal.SizeOf(data)];

      GCHandle gcHandle = GCHandle.Alloc(rawData, GCHandleType.Pinned);
      try
      {
        IntPtr rawDataPtr = gcHandle.AddrOfPinnedObject();
        // false, because the new buffer holds no earlier structure to release.
        Marshal.StructureToPtr(data, rawDataPtr, false);
      }
      finally
      {
        gcHandle.Free();
      }
      return rawData;
    }
  }
}
