/*
 * Turns serializable objects into strings and back. Save runs BinaryFormatter, Base64-encodes the
 * bytes and XORs every character with key. Load undoes those steps in reverse order and casts the
 * result to the requested type.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;

public static class DatManager {

	/// <summary>
	/// XOR with the same key undoes itself, so changing this value makes strings saved earlier
	/// unreadable.
	/// </summary>
	public static int key = 129;

	public static string Save (object serializableObject)
	{
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream memStream = new MemoryStream();
		bf.Serialize(memStream, serializableObject);
		string tmpSaveObj = System.Convert.ToBase64String(memStream.ToArray());
		return EncryptDecrypt(tmpSaveObj);
	}

	public static T Load <T> (string savedData)
	{
		BinaryFormatter bf = new BinaryFormatter();
		string tmpLoadString = EncryptDecrypt(savedData);
		MemoryStream memStream =new MemoryStream(System.Convert.FromBase64String(tmpLoadString));
		T serializableObject = (T)bf.Deserialize (memStream);
		return serializableObject;
	}

	public static string  EncryptDecrypt (string textToEncrypt)
	{
		var outSb = new StringBuilder(textToEncrypt.Length);
		char c;
		for (int i = 0; i < textToEncrypt.Length; i++)
		{
			c = textToEncrypt[i];
			// Example: 'A' (65) XOR 129 gives 192, and 192 XOR 129 gives 65 again, so one method
			// both encodes and decodes.
			c = (char)(c ^ key);
			outSb.Append(c);
		}
		return outSb.ToString();
	}
}
