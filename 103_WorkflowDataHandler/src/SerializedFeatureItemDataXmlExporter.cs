/*
 * Turns a tree of SerializedFeatureItemData into XML, either saved to a file under a
 * "commissioning_data" root or returned as nodes under a "progtheme" root. Both paths start with a
 * fresh document in _savefile and create one element per top-level item. Each child goes to the
 * recursive ExtendDocument, which nests items that have sub-items and writes leaf values as text,
 * and every element name passes through CheckName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using FeatureGenerics.ViewModel;
using Utility;

namespace WorkflowDataHandler
{
  public class SerializedFeatureItemDataXmlExporter : ISerializedFeatureItemDataExporter
  {
    /// <summary>
    /// Each Export call replaces this, so it holds only the latest output.
    /// </summary>
    private XmlDocument _savefile;

    public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath)
    {
      if (!Utility.Extensions.StringExtensions.IsValidFilePath(exportFilePath))
        throw new ArgumentException(Strings.wrongExportFileNameFormat);

      CreateNewSaveDocument();

      AttachXmlNodes(serializedFeatureItemDatas);

      SaveToFile(exportFilePath);
    }

    /// <summary>
    /// The returned nodes belong to the document built here, so another XmlDocument must ImportNode
    /// them before adding them.
    /// </summary>
    public XmlNodeList Export(List<SerializedFeatureItemData> serializedFeatureItemDatas)
    {
      CreateNewSaveDocument();

      var themeElement = _savefile.CreateElement("progtheme");
      _savefile.AppendChild(themeElement);

      foreach (SerializedFeatureItemData data in serializedFeatureItemDatas)
      {
        var item = _savefile.CreateElement(CheckName(data.ItemName));
        themeElement.AppendChild(item);

        foreach (SerializedFeatureItemData subData in data.ItemValues)
          if (subData.ItemName != "busName")
          {
            var nodeToExtend = _savefile.CreateElement(CheckName(subData.ItemName));
            item.AppendChild(ExtendDocument(_savefile, nodeToExtend, subData));
          }
      }
      
      return themeElement.ChildNodes;
    }

    private void CreateNewSaveDocument()
    {
      _savefile = new XmlDocument( );
    }

    private void AttachXmlNodes(List<SerializedFeatureItemData> data)
    {
      var mainNode = _savefile.CreateElement("commissioning_data");
      _savefile.AppendChild(mainNode);

      foreach (SerializedFeatureItemData csvFeatureItem in data)
      {
        XmlNode itemNode = _savefile.CreateElement(CheckName(csvFeatureItem.ItemName));
        mainNode.AppendChild(itemNode);

        foreach (SerializedFeatureItemData subData in csvFeatureItem.ItemValues)
        {
          XmlNode nodeToExtend = _savefile.CreateElement(CheckName(subData.ItemName));
          itemNode.AppendChild(ExtendDocument(_savefile, nodeToExtend, subData));
        }
      }
    }

    private XmlNode ExtendDocument(XmlDocument document, XmlNode nodeToExtend, SerializedFeatureItemData data)
    {
      XmlNode newNode;

      // Items with sub-items become a nested element and recurse; items without any become a leaf
      // holding their value.
      if (data.ItemValues.Count > 0)
      {
        newNode = document.CreateElement(CheckName(data.ItemName));
        nodeToExtend.AppendChild(newNode);

        foreach (SerializedFeatureItemData node in data.ItemValues)
        {
          XmlNode newerNode = document.CreateElement(CheckName(node.ItemName));
          newNode.AppendChild(ExtendDocument(document, newerNode, node));
        }
      }
      else
      {
        newNode = document.CreateElement(CheckName(data.ItemName));
        // Trailing null characters are trimmed before the value becomes element text.
        newNode.InnerText = data.ItemValue.TrimEnd(new[]{'\0'});
        nodeToExtend.AppendChild(newNode);
      }

      return newNode;
    }

    private void SaveToFile(string exportFilePath)
    {
      var filename = exportFilePath;

      // A path without an extension gets ".xml", so "out/data" is saved as "out/data.xml"; a
      // missing parent folder is created first.
      if (string.IsNullOrEmpty(Path.GetExtension(filename)))
        filename = filename + ".xml";

      var dir = Path.GetDirectoryName(filename);
      if (!string.IsNullOrEmpty(dir))
        if (!Directory.Exists(dir))
          Directory.CreateDirectory(dir);

      _savefile.Save(filename);
    }

    /// <summary>
    /// "¿" becomes "&amp;", a leading "_" becomes "restriction", and the underscore-separated parts
    /// are joined after ToUpperFirstLetter, unless the name starts with a digit, when parts are
    /// joined unchanged. Any "&amp;" is then encoded as "_x0026_". For example, "_max_level" splits
    /// into "restrictionmax" and "level" before joining.
    /// </summary>
    private string CheckName(string name)
    {
      if (name.Contains("¿"))
        name = name.Replace("¿", "&");

      if (name.StartsWith("_"))
        name = "restriction" + name.Remove(0, 1);

      var nameParts = name.Split('_');
      
      var sb = new StringBuilder(string.Empty); 
      var i = 0;
      while (i < nameParts.Length)
      {
        var part = nameParts[i];
        if (!string.IsNullOrEmpty(name))
        {
          string firstLetter = part;
          if (!char.IsDigit(name[0]))
          {
            firstLetter = Utility.Extensions.StringExtensions.ToUpperFirstLetter(part);
          }
          sb.Append(firstLetter);
        }

        i++;
      }

      return sb.ToString().Replace("&", XmlConvert.EncodeLocalName("&"));
    }

  }
}
