/*
 * Saves and loads single objects as binary files under Application.persistentDataPath using
 * BinaryFormatter. Both calls combine the filename with that folder, so a Save and a Load with the
 * same name round-trip one object of type T.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Misc
{
    public class SerializationManager
    {
        public static void Save<T>(T data, string filename)
        {
            string destination = Path.Combine(Application.persistentDataPath, filename);

            BinaryFormatter bf = new BinaryFormatter();
            // Save logs any exception and returns normally, so the caller gets no signal that a
            // write failed.
            try
            {
                using (FileStream file = File.Create(destination))
                {
                    bf.Serialize(file, data);
                    file.Close();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        public static T Load<T>(string filename)
        {
            string destination = Path.Combine(Application.persistentDataPath, filename);
            // A missing file yields default(T), such as null for a class type, rather than an
            // error.
            if (!File.Exists(destination))
                return default(T);

            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(destination, FileMode.Open))
            {
                // Load catches nothing, so an unreadable file or a stored type that does not cast
                // to T throws to the caller.
                T loadedData = (T)bf.Deserialize(file);
                file.Close();
                return loadedData;
            }
        }
    }
}
