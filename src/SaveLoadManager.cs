using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Reads and writes one XML file, persistentDataPath/dir/file.xml. SerializeObject and LoadXML fill
/// the text kept here; CreateXML writes it and DeserializeObject reads it back. The files are plain
/// XML: the third constructor argument (false only for the config) asks for nothing more here.
/// </summary>
public class SaveLoadManager
{
	string dir;
	string file;
	string data;

	public SaveLoadManager(string _dir, string _file, bool _encrypt)
	{
		dir = _dir;
		file = _file;
	}

	string FolderPath
	{
		get { return Path.Combine(Application.persistentDataPath, dir); }
	}

	string FilePath
	{
		get { return Path.Combine(FolderPath, file + ".xml"); }
	}

	public void SerializeObject(object obj, Type type)
	{
		XmlSerializer serializer = new XmlSerializer(type);
		using (StringWriter writer = new StringWriter())
		{
			serializer.Serialize(writer, obj);
			data = writer.ToString();
		}
	}

	public object DeserializeObject(Type type)
	{
		XmlSerializer serializer = new XmlSerializer(type);
		using (StringReader reader = new StringReader(data))
		{
			return serializer.Deserialize(reader);
		}
	}

	public void CreateXML()
	{
		Directory.CreateDirectory(FolderPath);
		File.WriteAllText(FilePath, data, Encoding.Unicode);
	}

	public bool isXMLExit()
	{
		return File.Exists(FilePath);
	}

	public void LoadXML()
	{
		data = File.ReadAllText(FilePath, Encoding.Unicode);
	}
}
