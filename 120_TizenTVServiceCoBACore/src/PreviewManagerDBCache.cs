/*
 * Caches preview entries (id, parent, comma-separated child ids, JSON data) in memory, backed by
 * the "preview" database table. Every write updates the in-memory dictionary at once and queues an
 * Insert or Delete command together with a follow-up action. Save wakes a background thread
 * through a semaphore. That thread runs the queued batch against the database and then runs the
 * actions. Each entry's Version is nonzero while it has an unflushed write, and an action resets
 * it to 0 once the latest write is persisted. Only entries with Version 0 may be evicted when
 * memory runs low.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer; // System.Threading has an ITimer too
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.Common.FSLogger;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;

namespace Tizen.TV.Service.CoBA.Core
{
  internal class PreviewManagerDBCache : IExceptionLog, ITimer, IConfigIntListener
  {
    public static readonly string TableName = "preview";
    public static readonly string ParentID = "parentid";
    private static readonly int MaxTile = 5000;

    /// <summary>
    /// Shared empty entry returned by Item for a blank or unknown id, so Data(id) yields null
    /// instead of throwing.
    /// </summary>
    protected Entry dummy = new Entry();
    /// <summary>
    /// Timer period in milliseconds; its first tick sets idle and forces a flush.
    /// </summary>
    private static readonly uint SAVE_TIMER = 60000; // 1 min
    private Thread saveTask = null;
    private bool escape = false;
    /// <summary>
    /// Released by Save and awaited by the save thread; needToSave keeps at most one release
    /// outstanding, so the count stays under its maximum of 10.
    /// </summary>
    private Semaphore sem = null;
    private CSTimer saveTimer = null;

    /// <summary>
    /// Stays false until the timer fires; until then a Save without force only records its action
    /// and leaves the queued commands waiting.
    /// </summary>
    private bool idle = false;
    private ControlCoBADB db = Singleton<ControlCoBADB>.GetInstance();

    /// <summary>
    /// Write-through cache keyed by id, guarded by entryLock; a value is always a live Entry, as
    /// removals delete the key.
    /// </summary>
    private Dictionary<string, Entry> entries = null;
    private object entryLock = new object();

    /// <summary>
    /// Queued database commands, guarded by commandLock together with removeList and actions so the
    /// save thread takes all three as one snapshot.
    /// </summary>
    private List<Dictionary<string, string>> commands = null;
    /// <summary>
    /// Ids with a queued Delete. GetFromMemory treats them as known-absent, so reads do not fall
    /// through to the not-yet-deleted database row.
    /// </summary>
    private List<string> removeList = null;
    private object commandLock = new object();
    /// <summary>
    /// While set, rows read from the database are not cached; writes are still cached because
    /// pending data must stay in memory.
    /// </summary>
    private bool lowMemory = false;
    /// <summary>
    /// Counter behind GetVersion; it cycles 1..MaxTile and never yields 0, so 0 can mean "nothing
    /// pending".
    /// </summary>
    private int entryVersion = 0;
    /// <summary>
    /// True between a semaphore release and the save thread taking the batch, so repeated Save
    /// calls do not stack releases.
    /// </summary>
    private bool needToSave = false;
    /// <summary>
    /// Callbacks run after the next database flush, in queue order.
    /// </summary>
    private List<Action> actions = new List<Action>();

    public PreviewManagerDBCache()
    {
      using (new CheckTime("PreviewManagerCache:Constructor"))
      {
        try
        {
          this.entries = new Dictionary<string, Entry>();
          this.commands = new List<Dictionary<string, string>>();
          this.removeList = new List<string>();
          this.sem = new Semaphore(0, 10);

          // The save thread, the timer and the config listener are set up inside an event sent to
          // FSEventManager, while CreateTable runs directly here.
          FSEventManager.Send<FSEventManager.Object>(o =>
            {
              DebugC("");
              // The thread loops until escape is set, and nothing here sets escape: it runs in the
              // background, so that it does not hold the process after the application has ended.
              this.saveTask = new Thread((unused) => this.SaveLater()) { IsBackground = true };
              this.saveTask.Start();
              DebugC("");
              if (this.saveTimer == null)
              {
                this.saveTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(SAVE_TIMER);
                this.saveTimer.SetHandler(this);
                this.saveTimer.Start();
              }
              else
              {
                this.saveTimer.Stop(true);
                this.saveTimer.Start();
              }
              FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.COBA_CBX_MACHINE_MEM_THRESHOLD_LOW, this);
            }, null, FSEventManager.Priority.NORMAL
          );
          CreateTable();
        }
        catch (Exception e)
        {
          FSLogger.Exception(e);
        }
      }
    }

      /// <summary>
      /// Detaches from the logger and from the memory-threshold config notifications registered in
      /// the constructor.
      /// </summary>
      ~PreviewManagerDBCache()
      {
        FSLogger.UnregisterException(this);
        FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.COBA_CBX_MACHINE_MEM_THRESHOLD_LOW, this);
      }

      /// <summary>
      /// Marks the cache idle so that later non-forced Save calls also flush, then forces a flush
      /// of everything queued so far.
      /// </summary>
      public bool OnTimer()
      {
        this.idle = true;
        Save(true);
        return false;
      }

      /// <summary>
      /// Creates a fresh entry with no children; an existing entry with the same id is replaced in
      /// memory and overwritten by the queued Insert.
      /// </summary>
      public void AddEntry(string parent, string id, string json)
      {
        DebugC("parent:%s1, id:%s2, json:%s3", parent, id, json);
        Entry entry = new Entry(id, parent, null, json);
        InsertDB(entry);
      }

      /// <summary>
      /// Never returns null: a blank id or an id missing from memory and database gives the shared
      /// dummy entry.
      /// </summary>
      protected Entry Item(string id)
      {
        if (string.IsNullOrWhiteSpace(id))
        {
          DebugC("id is null");
          return this.dummy;
        }
        Entry entry = GetData(id);
        if (entry == null)
        {
          DebugC("Can't find the key entry class ");
          return this.dummy;
        }
        else
          return entry;
      }
			

      /// <summary>
      /// Replaces the whole JSON text and keeps any existing parent and child list; the write is
      /// queued, and save only asks for a flush.
      /// </summary>
      public void Set(string id, string values, bool save)
      {
        Entry entry = GetData(id);
        if (entry == null)
        {
          entry = new Entry(id, null, null, values);
          DebugC("Set New:%s1",id);
        }
        else
        {
          entry.Data = values;
        }      
        InsertDB(entry);
        if (save)
        {
          Save();
        }
      }
		
      /// <summary>
      /// Updates one key in the entry's JSON object, storing the value as a string. Stored data
      /// must be JSON object text, or JObject.Parse throws. A missing entry is created with no
      /// parent. The entry is re-queued even when the value is unchanged.
      /// </summary>
      public void Set(string id, string key, string value, bool save)
      {
        DebugC("API Set  ID:%s1, KEY:%s2, VALUE:%s3", id, key, value);
  
        Entry entry = GetData(id);
        if(entry == null){
          entry = new Entry(id, null, null, null);
          DebugC("Set New:%s1",id);
        }
        DebugC("old entry.json : %s1%s2", entry.Data == null ? " NULL" : " NOT NULL = ", entry.Data);
        // An empty or null Data starts a new object; e.g. Set("x","k","1") on an empty entry gives
        // {"k":"1"}.
        JObject obj = string.IsNullOrEmpty(entry.Data) ? new JObject(): JObject.Parse(entry.Data);

        if(obj != null){
          if(obj[key] == null || obj[key].ToString() != value)
          {
            obj[key] = value;
            entry.Data = obj.ToString(Newtonsoft.Json.Formatting.None);
          }
        }
        DebugC("new entry.json : %s1%s2", entry.Data == null ? " NULL" : " NOT NULL = ", entry.Data);
        InsertDB(entry);
        if(save)
        {
          Save();
        }
      }

      /// <summary>
      /// Replaces id's child list with exactly the given ids, in order, and points each child's
      /// Parent at id. For ["a","b"] the parent ends with Childs "a,b". An empty list stores "",
      /// which GetChild reads as no children.
      /// </summary>
      public bool SetChilds(string id, List<string> childs, bool save)
      {
        using (new CheckTime("SetChilds " + id))
        {
          string usedChilds = "";
          foreach (string child in childs)
          {
            Entry childEntry = GetData(child);
            if (childEntry == null)
            {
              childEntry = new Entry(child, id, null, null);
            }
            else
            {
              // Each listed child is re-parented to id. A child that belonged to another parent
              // is dropped from that parent's list.
              if (!string.IsNullOrEmpty(childEntry.Parent) && childEntry.Parent != id)
              {
                Entry oldParent = GetData(childEntry.Parent);
                if (oldParent != null && !string.IsNullOrEmpty(oldParent.Childs))
                {
                  // The old parent's list is split on commas, the moved id is removed everywhere
                  // it appears, and the parent is re-queued only if something was removed.
                  List<string> oldChilds = new List<string>(oldParent.Childs.Split(','));
                  if (oldChilds.RemoveAll(c => c == child) > 0)
                  {
                    oldParent.Childs = string.Join(",", oldChilds);
                    InsertDB(oldParent);
                  }
                }
              }
              childEntry.Parent = id;
            }
            if (string.IsNullOrEmpty(usedChilds))
            {
              usedChilds = child;
            }
            else
            {
              usedChilds = usedChilds + "," + child;
            }
            InsertDB(childEntry);
          }
          // Ids containing "ONNOW" are logged at error level and all others at debug level; the
          // stored data is the same.
          if (id.Contains("ONNOW"))
          {
            ErrorC("%s1, %s2", id, usedChilds);
          }
          else
          {
            DebugC("%s1, %s2", id, usedChilds);
          }
          Entry entry = GetData(id);
          if (entry == null)
          {
            entry = new Entry(id, null, usedChilds, null);
          }
          else
          {
            entry.Childs = usedChilds;
          }
          InsertDB(entry);            
          if (save)
          {
            Save();
          }
        }
			
        return true;
      }

      /// <summary>
      /// Returns true only for a non-empty value under key. A missing entry, a missing key or an
      /// empty string return false and leave value as passed in.
      /// </summary>
      public bool Get(string id, string key, ref string value)
      {
        DebugC("GET id:%s1, key:%s2", id, key);
        Entry entry = GetData(id);
        if (entry != null)
        {
          JObject obj = string.IsNullOrEmpty(entry.Data) ? new JObject() : JObject.Parse(entry.Data);
          string[] keys = { key };
          foreach (string str in keys)
          {
            string iValue = obj.Value<string>(str);
            DebugC("PARSING: %s1  by id:%s2, key:%s3, data:%s4", str, id, key, iValue);
            if (iValue != null && iValue != "")
            {
              value = iValue;
              return true;
            }
          }
        }
        return false;
      }

      public string Data(string id)
      {
        Entry entry = Item(id);
        return entry.Data;
      }

      public List<string> Childs(string id)
      {
        using (new CheckTime("Childs", "Childs"))
        {
          return GetChild(id);
        }
      }
      /// <summary>
      /// False for an id with a queued delete, even if its row is still in the database.
      /// </summary>
      public bool Check(string id)
      {
        return GetData(id) == null ? false : true;
      }

      /// <summary>
      /// Depth-first: children are removed before their parent, each via DeleteItem, so the whole
      /// subtree leaves memory and, when save is true, is queued for deletion.
      /// </summary>
      private void RemoveItem(string id, bool save = true)
      {
        DebugC("API RemoveItem id:%s1", id);
        List<string> childs = Childs(id);
        if (childs != null)
        {
          foreach (string item in childs)
          {
            RemoveItem(item, save);
          }
        }
        DeleteItem(id, save);
      }
      /// <summary>
      /// The subtree deletion is always queued, since RemoveItem gets true; save only controls
      /// whether a flush is requested, and action runs after the flush that handles it.
      /// </summary>
      public void Remove(string id, bool save, Action action = null)
      {
        DebugC("API Remove ID: %s1, save: %s2", id, save ? "T" : "F");
        RemoveItem(id, true);
        if (save)
        {
          Save(save, action);
        }
      }

      /// <summary>
      /// Returns true when the entry has no parent, and also when the id is not found at all, so
      /// callers treat it as a root test.
      /// </summary>
      public bool Parent(string key)
      {
        string result = GetData(key)?.Parent;
        return string.IsNullOrWhiteSpace(result) ? true : false;
      }

      /// <summary>
      /// Root ids are taken from database rows only, so entries still waiting in the queue are not
      /// listed; an empty table gives null, not an empty list.
      /// </summary>
      public List<string> Keys()
      {
        List<string> keys = new List<string>();
        List<Entry> entries = GetAllData();
        if (entries == null)
        {
          ErrorC("previewdb empty");
          return null;
        }
        foreach(Entry entry in entries)
        {
          if (Parent(entry.Id))
          {
            keys.Add(entry.Id);
          }
        }
        return keys;
      }

      /// <summary>
      /// Dumps every stored row as "id : parent : data", then the name and byte size of each file
      /// in the previewdb data directory.
      /// </summary>
      public string DebugInfo(ref global::System.IO.StreamWriter writer)
      {
        List<Entry> entries = null;
        string temp = "# PreviewManagerCache BEGIN \n";
        entries = GetAllData();

        if (entries != null)
        {
          foreach (Entry entry in entries)
          {
            temp = temp + " " + entry.Id + " : " + entry.Parent + " : " + entry.Data + " \n";
          }
        }
        string[] filenames = global::System.IO.Directory.GetFiles(DB.PATH_DATA + "previewdb", "*");
        foreach (string filename in filenames)
        {
          global::System.IO.FileInfo f = new global::System.IO.FileInfo(filename);
          temp = temp + string.Format("{0}:{1}\n", filename, f.Length);
        }
        temp = temp + "-----------------\n";
        temp = temp + "# PreviewManagerCache END\n";
        return temp;
      }


      public void CreateTable()
      {
        // The table is dropped before creation whenever the check reports it missing, so a partial
        // table is rebuilt with the Id column unique and key, and Parent indexed.
        if (this.db.CheckTable(TableName) == false)
        {
          this.db.DropTable(TableName);
          Dictionary<string, string> dbScheme = new Dictionary<string, string>();
          dbScheme.Add(FieldNameBase.Id, "TEXT UNIQUE");
          dbScheme.Add(FieldNameBase.Parent, "TEXT");
          dbScheme.Add(FieldName.Childs, "TEXT");
          dbScheme.Add(FieldName.Data, "TEXT");

          this.db.CreateDBTable(TableName, dbScheme, FieldNameBase.Id);
          this.db.CreateIndex(TableName, ParentID, FieldNameBase.Parent);
        }
      }
      /// <summary>
      /// Example: with entryVersion at 4999 the next call gives 5000, and the one after wraps to
      /// 5000 % 5000 + 1 = 1.
      /// </summary>
      private int GetVersion()
      {
        this.entryVersion = this.entryVersion % MaxTile + 1;
        return this.entryVersion;
      }
      /// <summary>
      /// Updates memory first with a fresh version, forcing the add even in low memory, then queues
      /// an Insert. Re-inserting an id drops it from removeList, and its earlier Delete stays ahead
      /// of the Insert in the queue.
      /// </summary>
      private void InsertDB(Entry entry)
      {
        lock(this.entryLock)
        {
          entry.Version = GetVersion();
          if (this.entries.ContainsKey(entry.Id))
          {
            this.entries[entry.Id] = entry;
          }
          else
          {
            AddEntryToMemory(entry, true);
          }
        }
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add(FieldNameBase.Id, entry.Id);
        param.Add(FieldNameBase.Parent, entry.Parent);
        param.Add(FieldName.Childs, entry.Childs);
        param.Add(FieldName.Data, entry.Data);
        param.Add(ControlCoBADB.MultiParam.COMMAND, "Insert");

        // The action looks up the current dictionary entry rather than the captured one. For
        // example, with writes stamped 7 then 8 before one flush, action 7 leaves Version 8
        // untouched and action 8 resets it to 0.
        int tile = entry.Version;
        Action action = () =>
        {
          lock (this.entryLock)
          {
            if (this.entries.ContainsKey(entry.Id))
            {
              this.entries[entry.Id].CheckVersion(tile);
            }
          }
        };
        lock (this.commandLock)
        {
          this.commands.Add(param);
          this.removeList.RemoveAll(item => item == entry.Id);
          this.actions.Add(action);
        }
      }

      /// <summary>
      /// Only entries with Version 0 leave memory here, so unflushed writes survive the drop and
      /// are written again on the next flush.
      /// </summary>
      public void ClearDB()
      {
        this.db.DropTable(TableName);
        ClearMemory();
        CreateTable();
      }

      /// <summary>
      /// With save false the entry only leaves memory, and the next read reloads it from the
      /// database; RemoveFromMemroy uses this to evict a subtree from the cache alone.
      /// </summary>
      private void DeleteItem(string id, bool save)
      {
        DebugC("RemoveItem id:%s1", id);
        lock (this.entryLock)
        {
          if (this.entries.ContainsKey(id))
          {
            this.entries[id] = null;
            this.entries.Remove(id);
          }
        }
        if (save == false)
        {
          return;
        }

        Dictionary<string, string> where = new Dictionary<string, string>();
        where.Add(FieldNameBase.Id, id);
        where.Add(ControlCoBADB.MultiParam.COMMAND, "Delete");
        lock(this.commandLock)
        {
          this.commands.Add(where);
          this.removeList.Add(id);
        }
      }

      /// <summary>
      /// Lookup order is memory, then pending deletes (null), then the database. A row loaded from
      /// the database is cached without a version, so it is at once evictable, and it is not cached
      /// while memory is low.
      /// </summary>
      public Entry GetData(string id)
      {     
        bool contains = GetFromMemory(id, out Entry entry);
        if (contains)
        {
          return entry;
        }
        List<Dictionary<string, string>> dbEntry = this.db.GetData(TableName, id);
        if ((dbEntry == null) || (dbEntry.Count == 0))
          return null;
        entry = new Entry(dbEntry[0][FieldNameBase.Id], dbEntry[0][FieldNameBase.Parent], dbEntry[0][FieldName.Childs], dbEntry[0][FieldName.Data]);
        // Data not beginning with "{" is logged, as it is not a JSON object and the key-based Set
        // and Get would fail to parse it.
        if ((entry.Data != null) && (!entry.Data.StartsWith("{")))
        {
          InfoC("%s1 => %s2", id, entry.Data);
        }
        AddEntryToMemory(entry, false);
        DebugC("Return from DB %s1", id);
        return entry;
      }

      public List<Entry> GetAllData()
      {
        List<Dictionary<string, string>> dbEntry = this.db.GetAllData(TableName);
        List<Entry> resultEntries = new List<Entry>();
        if ((dbEntry == null) || (dbEntry.Count == 0))
        {
          return null;
        }
        foreach (Dictionary<string, string> item in dbEntry)
        {
          resultEntries.Add(new Entry(item[FieldNameBase.Id], item[FieldNameBase.Parent], item[FieldName.Childs], item[FieldName.Data]));
        }
        return resultEntries;
      }

      /// <summary>
      /// Returns an empty list, never null, for unknown, pending-delete or childless ids. The
      /// stored string is split on commas without trimming, so "a,b" gives ["a","b"].
      /// </summary>
      public List<string> GetChild(string id)
      {
        string childs = "";
        List<string> result = new List<string>();
        bool contains = GetFromMemory(id, out Entry entry);
        if (contains)
        {
          childs = entry != null ? entry.Childs : null;
        }
        else
        {
          List<Dictionary<string, string>> dbEntry = this.db.GetData(TableName, id);
          if ((dbEntry == null) || (dbEntry.Count == 0))
          {
            return result;
          }
          entry = new Entry(dbEntry[0][FieldNameBase.Id], dbEntry[0][FieldNameBase.Parent], dbEntry[0][FieldName.Childs], dbEntry[0][FieldName.Data]);
          AddEntryToMemory(entry, false);
          childs = dbEntry[0][FieldName.Childs];
        }
        DebugC("%s1, %s2", id, childs);
        if ((string.IsNullOrEmpty(childs)))
        {
          return result;
        }
        string[] tempstr = childs.Split(',');
        foreach (string str in tempstr)
        {
          result.Add(str);
        }
        return result;
      }

      /// <summary>
      /// The action is queued even when no flush is requested, and then runs after whichever later
      /// flush happens first.
      /// </summary>
      public void Save(bool force = false, Action action = null)
      {
        lock (this.commandLock)
        {
          if (action != null)
          {
            this.actions.Add(action);
          }
          if (this.idle == false && !force)
          {
            return;
          }
          if (this.needToSave == false)
          {
            this.needToSave = true;
            this.sem.Release();
          }
        }
      }

      /// <summary>
      /// Each pass snapshots and clears the queues under the lock, so writes made during
      /// ExecuteMulti go to the next batch. Actions run only after the database call, so versions
      /// are reset only after their data is written. The 100 ms sleep spaces out flushes, and a
      /// release made meanwhile is handled on the next pass.
      /// </summary>
      private void SaveLater()
      {
        FSThread.SetName("PMSave");
        while (this.escape == false)
        {
          this.sem.WaitOne();
          List<Dictionary<string, string>> commands = null;
          List<Action> actions = null;
          lock (this.commandLock)
          {
            commands = new List<Dictionary<string, string>>(this.commands);
            this.commands.Clear();
            actions = new List<Action>(this.actions);
            this.actions.Clear();
            this.needToSave = false;
          }

          this.db.ExecuteMulti(TableName, commands);

          DebugC("%d1", actions.Count);
          foreach (var action in actions)
          {
            action();
          }
					Thread.Sleep(100);
        }
      }

      /// <summary>
      /// Evicting an entry with a nonzero Version would let GetData read the older database row
      /// before the flush, so only persisted entries are removed.
      /// </summary>
      public void ClearMemory()
      {
        DebugC("");
        lock(this.entryLock)
        {
          List<string> checkKeys = new List<string>(this.entries.Keys);
          foreach (string key in checkKeys)
          {
            if(this.entries[key].Version == 0)
            {
              this.entries[key] = null;
              this.entries.Remove(key);
            }
          }
        }
      }
			
      public void RemoveFromMemroy(string id)
      {
        DebugC(id);
        RemoveItem(id, false);
      }

      /// <summary>
      /// A threshold of VERYLOW or DIE turns on low-memory mode and evicts persisted entries at
      /// once; any other level turns the mode off without reloading anything.
      /// </summary>
      public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
      {
        string info = "Config Changed : key[%s1] value[%d1]";
        InfoC(info, changedValue, FSLogger.GetEnumName(key));
        switch (key)
        {
          case FSConfigAdapter.IntKey.COBA_CBX_MACHINE_MEM_THRESHOLD_LOW:
            if (((MachineStatusLevel)changedValue == MachineStatusLevel.VERYLOW)
              || ((MachineStatusLevel)changedValue == MachineStatusLevel.DIE)
            )
            {
              this.lowMemory = true;
              ClearMemory();
            }
            else
            {
              this.lowMemory = false;
            }              
            break;
        }
      }

      /// <summary>
      /// An existing key is never overwritten here, so a row read from the database cannot replace
      /// a newer in-memory write.
      /// </summary>
      private void AddEntryToMemory(Entry entry, bool force = false)
      {
        if (this.lowMemory && !force)
        {
          return;
        }
        DebugC("AddEntryToMemory: %s1", entry.Id);
        lock (this.entryLock)
        {
          if (!this.entries.ContainsKey(entry.Id))
          {
            this.entries.Add(entry.Id, entry);
          }
        }
      }

      /// <summary>
      /// Returns true with a null entry for an id whose delete is still queued; callers must handle
      /// that null rather than fall back to the database.
      /// </summary>
      private bool GetFromMemory(string id, out Entry entry)
      {
        entry = null;
        lock(this.entryLock)
        {
          if (this.entries.ContainsKey(id))
          {
            DebugC("Return from Memory %s1", id);
            entry = this.entries[id];
            return true;
          }
        }

        lock(this.commandLock)
        {
          if (this.removeList.Contains(id))
          {
            DebugC("%s1 is removed from memory", id);
            return true;
          }
        }

        return false;
      }

    /// <summary>
    /// Cached row: Childs holds comma-separated ids, Data holds JSON text, and Version is 0 once
    /// persisted or the stamp of the latest queued write.
    /// </summary>
    internal class Entry : DataBase
    {
      public string Data = null;
      public string Childs = null;
      public int Version = 0;

      public Entry(string id, string parent, string childs, string data)
      {
        Id = id;
        Parent = parent;
        Childs = childs;
        Data = data;
      }

      public Entry() { }
      ~Entry() { }
      /// <summary>
      /// Resets Version to 0 only when the flushed stamp matches, so an entry changed after that
      /// write stays pending and cannot be evicted.
      /// </summary>
      public void CheckVersion(int version)
      {
        if (version == this.Version)
        {
          this.Version = 0;
        }
      }
    };

    /// <summary>
    /// Column names for the child list and the JSON data; Id and Parent column names come from
    /// FieldNameBase.
    /// </summary>
    internal class FieldName : FieldNameBase
    {
      internal static readonly string Childs = "Childs";
      internal static readonly string Data = "Data";
    }
  }
}
