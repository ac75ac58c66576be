/*
 * Converts an object graph to a byte array and back with BinaryFormatter. Each call uses its own
 * MemoryStream, so the two static methods share no state, and the bytes SerializeToBytes returns
 * are what DeserializeFromBytes reads.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utils
{
    public class CSerializeHelper 
    {
         public static byte[] SerializeToBytes(object entity)
        {
            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            formatter.Serialize(stream, entity);
            stream.Flush();
            // Rewinds to the start so the Read below copies the whole serialized output.
            stream.Position = 0;
            Byte[] buffer = new Byte[stream.Length];
            stream.Read(buffer, 0, (int)stream.Length);
            stream.Close();
            return buffer;            
        }

        public static object DeserializeFromBytes(Byte[] data)
        {            
            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream(data);
            object obj = (object)formatter.Deserialize(stream);   
            stream.Close();
            return obj;
        }                     
    }
}
