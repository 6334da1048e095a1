/*
 * Writes diagnostic text to a debug.log file in the application data folder, but only if a
 * debug.xml file exists there when the single instance is built. Plain strings are written as
 * given. Communication messages are read dynamically and turned into a string-only Message. They
 * are logged only if some filter rule loaded from debug.xml matches them. Each entry is queued and
 * then appended to the file under a lock, one entry per call.
 */
namespace Utility.DebugLog
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.IO;
  using System.Xml;
  using System.Text;

  public sealed class DebugLog
  {
    /// <summary>
    /// One lock object serves both instance creation and file appends.
    /// </summary>
    private static object _sync = new object();
    private static DebugLog _instance = new DebugLog();
    /// <summary>
    /// Set only when debug.xml is found. When false, _logQueue and _settings stay null and every
    /// logging call returns without touching them.
    /// </summary>
    private readonly bool _isEnble;
    private readonly string _logPath;
    private Queue<string> _logQueue;
    private Settings _settings;

    /// <summary>
    /// Enablement is decided once here, so adding or removing debug.xml takes effect only when a
    /// new instance is built.
    /// </summary>
    private DebugLog()
    {
      _logPath = string.Empty;
      var path = System.IO.Path.Combine(AssemblyInfo.GetApplicationDataPath(), "debug.xml");
      if(File.Exists(path) == false)
        return;
      _isEnble = true;
      _logPath = System.IO.Path.Combine(AssemblyInfo.GetApplicationDataPath(), "debug.log");
      _settings = Deserialize(path);
      _logQueue = new Queue<string>();
    }

    public static DebugLog Instance
    {
      get
      {
        if(_instance == null)
        {
          lock(_sync)
          {
            if(_instance == null)
              _instance = new DebugLog();
          }
        }
        return _instance;
      }
    }

    public void AddLog(string message)
    {
      // Enqueue returns false when logging is disabled, so nothing is dequeued or written.
      if(Enqueue(message))
        Dequeue();
    }

    public void AddCommunicationMessageLog(dynamic message)
    {
      // The && short-circuit keeps the null _settings from being used when logging is disabled.
      if((_isEnble == true) &&
        (_settings.IsEnableMessage(CreateMessage(message)) == true))
        if(Enqueue(GetCommuninicationMessage(message)))
          Dequeue();
    }

    private bool Enqueue(string msg)
    {
      if(_isEnble == true)
        _logQueue.Enqueue(msg);
      return _isEnble;
    }

    private void Dequeue()
    {
      lock(_sync)
      {
        var message = _logQueue.Dequeue();
        File.AppendAllText(_logPath, message);
      }
    }

    private string GetCommuninicationMessage(dynamic message)
    {
      var result = new StringBuilder();
      // The timestamp is left-aligned in a 30-character field, followed by one indented name/value
      // line per field. Request and Response contribute only their lengths, and a null DataType,
      // Data, Request or Response leaves that value blank.
      result.Append(string.Format("{0,-30}\r\n", message.TimeStamp.ToString("yyyy/MM/dd HH:mm:ss.fff")));

      result.Append(string.Format("    TransactionId       {0}\r\n", message.TransactionId));

      result.Append(string.Format("    Result              {0}\r\n", message.Result));

      result.Append(string.Format("    Type                {0}\r\n", message.Type));

      result.Append(string.Format("    DataType            {0}\r\n", message.DataType?.ToString("G")));

      result.Append(string.Format("    DC                  {0}\r\n", message.DeviceControl));

      result.Append(string.Format("    Addr                {0}\r\n", message.Addr));

      result.Append(string.Format("    Node                {0}\r\n", message.Data?.Node));

      result.Append(string.Format("    NrOfBytes           {0}\r\n", message.NrOfBytes));

      result.Append(string.Format("    Request             {0}\r\n", message.Request?.Length));

      result.Append(string.Format("    Response            {0}\r\n", message.Response?.Length));

      // The extra newline leaves a blank line between entries.
      result.Append(Environment.NewLine);
      
      return result.ToString();
    }
    
    private Settings Deserialize(string settings)
    {
      var document = new XmlDocument();
      // A null resolver stops the loader from fetching external DTDs or entities referenced by the
      // file.
      document.XmlResolver = null;
      document.Load(settings);

      // Each Message element is one filter rule. A missing child element leaves that field null,
      // and a null field later matches any value.
      var messages = document.SelectNodes("//Settings/Enables/Message");
      var result = new List<Message>();

      foreach (XmlNode message in messages)
      {
        var m = new Message();
        m.TimeStamp = message.SelectSingleNode("TimeStamp")?.InnerText;
        m.TransactionId = message.SelectSingleNode("TransactionId")?.InnerText;
        m.Result = message.SelectSingleNode("Result")?.InnerText;
        m.Type = message.SelectSingleNode("Type")?.InnerText;
        m.DC = message.SelectSingleNode("DC")?.InnerText;
        m.Addr = message.SelectSingleNode("Addr")?.InnerText;
        m.DataType = message.SelectSingleNode("DataType")?.InnerText;
        m.Node = message.SelectSingleNode("Node")?.InnerText;
        m.NrOfBytes = message.SelectSingleNode("NrOfBytes")?.InnerText;
        result.Add(m);
      }
      return new Settings { Message = result.ToArray() };
    }

    private Message CreateMessage(dynamic msg)
    {
      var result = new Message();
      // This uses the same timestamp format as the log text, so a TimeStamp rule must be written
      // in exactly this form, down to the milliseconds.
      result.TimeStamp = (string)(msg.TimeStamp.ToString("yyyy/MM/dd HH:mm:ss.fff"));
      result.TransactionId = (string)(msg.TransactionId.ToString());
      result.Result = (string)(msg.Result.ToString());
      result.Type = (string)(msg.Type.ToString());
      result.DC = (string)(msg.DeviceControl.ToString());
      result.Addr = (string)(msg.Addr.ToString());
      result.DataType = (string)(msg.DataType?.ToString());
      // As in the log text, a null Data leaves Node null.
      result.Node = (string)(msg.Data?.Node.ToString());
      result.NrOfBytes = (string)(msg.NrOfBytes.ToString());
      return result;
    }

    internal class Settings
    {
      public Message[] Message { get; set; }
      /// <summary>
      /// Returns true when at least one rule matches. With no Message elements the array is empty
      /// and nothing is logged. For example, rules {Type=A} and {Addr=5} let through a type A
      /// message at any address and any message at address 5.
      /// </summary>
      public bool IsEnableMessage(Message m)
      {
        return Message.FirstOrDefault(x => x.IsEnableMessage(m)) != null;
      }
    }

    internal class Message
    {
      public string TimeStamp { get; set; }
      public string TransactionId { get; set; }
      public string Result { get; set; }
      public string Type { get; set; }
      public string DC { get; set; }
      public string Addr { get; set; }
      public string DataType { get; set; }
      public string Node { get; set; }
      public string NrOfBytes { get; set; }

      /// <summary>
      /// A rule matches only when every field it sets equals the message's string exactly, using
      /// case-sensitive comparison. Fields it leaves empty are ignored, so a rule with no fields
      /// matches every message.
      /// </summary>
      public bool IsEnableMessage(Message m)
      {
        var result = true;
        result &= IsEnableResult(m.TransactionId, TransactionId);
        result &= IsEnableResult(m.NrOfBytes, NrOfBytes);
        result &= IsEnableResult(m.Result, Result);
        result &= IsEnableResult(m.Addr, Addr);
        result &= IsEnableResult(m.TimeStamp, TimeStamp);
        result &= IsEnableResult(m.Node, Node);
        result &= IsEnableResult(m.DC, DC);
        result &= IsEnableResult(m.DataType, DataType);
        return result;
      }

      private bool IsEnableResult(string val1, string val2)
      {
        // An empty or absent rule value acts as a wildcard.
        if (string.IsNullOrEmpty(val2))
          return true;
        return val1 == val2;
      }
    }
  }
}
