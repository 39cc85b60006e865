/*
 * A string-to-KeyStatus dictionary whose entries live in a native map reached through a handle;
 * each member forwards to a CsapiCdmBasePINVOKE call and then rethrows any exception the native
 * side left pending. The generic IDictionary members are assembled from a small set of native
 * primitives: size, getitem/setitem, ContainsKey, Add, Remove and a key iterator. Enumeration
 * first snapshots the keys, then reads each value from native storage as it advances. The native
 * map is deleted on Dispose or finalization only when this wrapper owns it.
 */
namespace Tizen.TV.Security.DrmDecrypt.emeCDM {

using System;
using System.Runtime.InteropServices;

public class KeyStatusMap : IDisposable, System.Collections.Generic.IDictionary<string, KeyStatus> {
  /// <summary>
  /// Handle to the native map; it is reset to a zero handle after Dispose, so a second Dispose
  /// skips the delete.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native map; the public constructors set it, while the
  /// internal constructor takes it from its caller.
  /// </summary>
  protected bool swigCMemOwn;

  internal KeyStatusMap(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Yields a zero handle for null, so native calls receive a null pointer rather than failing
  /// here.
  /// </summary>
  internal static HandleRef getCPtr(KeyStatusMap obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

   ~KeyStatusMap() {  
    Dispose();  
  }

  /// <summary>
  /// The lock plus the zero-handle check ensure the native map is deleted at most once, even under
  /// repeated or concurrent calls; ownership is cleared before the delete, and finalization is
  /// suppressed on every path.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          CsapiCdmBasePINVOKE.delete_KeyStatusMap(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public KeyStatus this[string key] {
    get {
      return getitem(key);
    }
    set {
      setitem(key, value);
    }
  }

  /// <summary>
  /// Presence is checked before reading, so an absent key never reaches getitem; on a miss the out
  /// value is kUsable and the result is false.
  /// </summary>
  public bool TryGetValue(string key, out KeyStatus value) {
    if (this.ContainsKey(key)) 
    {
      value = this[key];
      return true;
    }
    else 
    {
      value =KeyStatus.kUsable;
      return false;
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  public bool IsReadOnly {
    get {
      return false;
    }
  }

  /// <summary>
  /// The native iterator is advanced exactly Count times, so it is created only for a non-empty map
  /// and destroyed afterwards. The returned list is a fresh copy; editing it does not change the
  /// map.
  /// </summary>
  public System.Collections.Generic.ICollection<string> Keys {
    get {
      System.Collections.Generic.ICollection<string> keys = new System.Collections.Generic.List<string>();
      int capacity = this.Count;
      if (capacity > 0) {
        IntPtr iter = create_iterator_begin();
        for (int i =0; i < capacity; i++) {
          keys.Add(get_next_key(iter));
        }
        destroy_iterator(iter);
      }
      return keys;
    }
  }

  /// <summary>
  /// Built by enumerating this map, which snapshots Keys first, so values come out in the same
  /// order as Keys.
  /// </summary>
  public System.Collections.Generic.ICollection<KeyStatus> Values {
    get {
      System.Collections.Generic.ICollection<KeyStatus> vals = new System.Collections.Generic.List<KeyStatus>();
      foreach ( System.Collections.Generic.KeyValuePair<string, KeyStatus> pair in this) {
        vals.Add(pair.Value);
      }
      return vals;
    }
  }

  public void Add(System.Collections.Generic.KeyValuePair<string, KeyStatus> item ) {
    Add(item.Key, item.Value);
  }

  /// <summary>
  /// Removes only when the stored value equals the pair's value; a key holding a different status
  /// is kept and false is returned.
  /// </summary>
  public bool Remove(System.Collections.Generic.KeyValuePair<string, KeyStatus> item ) {
    if (Contains(item)) {
      return Remove(item.Key);
    } else {
      return false;
    }
  }

  /// <summary>
  /// Matches on both key and value, reading the stored value through the indexer.
  /// </summary>
  public bool Contains(System.Collections.Generic.KeyValuePair<string, KeyStatus> item) {
    if (this[item.Key] == item.Value) {
      return true;
    } else {
      return false;
    }
  }

  public void CopyTo(System.Collections.Generic.KeyValuePair<string, KeyStatus>[] array) {
    CopyTo(array, 0);
  }

  /// <summary>
  /// Every argument check runs before any write, so a rejected call leaves the array untouched; for
  /// example, Count 3 at arrayIndex 2 needs Length of at least 5.
  /// </summary>
  public void CopyTo(System.Collections.Generic.KeyValuePair<string, KeyStatus>[] array, int arrayIndex) {
    if (array == null)
      throw new ArgumentNullException("array");
    if (arrayIndex < 0)
      throw new ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
    if (array.Rank > 1)
      throw new ArgumentException("Multi dimensional array.", "array");
    if (arrayIndex+this.Count > array.Length)
      throw new ArgumentException("Number of elements to copy is too large.");
    
    // Keys are taken once up front; each value is then fetched by its own native lookup, and
    // entries land in Keys order.
    System.Collections.Generic.IList<string> keyList = new System.Collections.Generic.List<string>(this.Keys);
    for (int i = 0; i < keyList.Count; i++) {
      string currentKey = keyList[i];
      array.SetValue(new System.Collections.Generic.KeyValuePair<string, KeyStatus>(currentKey, this[currentKey]), arrayIndex+i);
    }
  }

  System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, KeyStatus>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, KeyStatus>>.GetEnumerator() {
    return new KeyStatusMapEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new KeyStatusMapEnumerator(this);
  }

  public KeyStatusMapEnumerator GetEnumerator() {
    return new KeyStatusMapEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed class KeyStatusMapEnumerator : System.Collections.IEnumerator,
      System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, KeyStatus>>, IDisposable
  {
    private KeyStatusMap collectionRef;
    private System.Collections.Generic.IList<string> keyCollection;
    private int currentIndex;
    /// <summary>
    /// Null before the first move, after a failed move, or after Reset/Dispose; Current reports a
    /// null here as "Collection modified."
    /// </summary>
    private object currentObject;
    /// <summary>
    /// Count captured at construction; MoveNext and Reset compare it with the live Count to detect
    /// size changes.
    /// </summary>
    private int currentSize;

    /// <summary>
    /// Snapshots the keys and the size now, so later additions are not visited and a size change is
    /// detected instead.
    /// </summary>
    public KeyStatusMapEnumerator(KeyStatusMap collection) {
      collectionRef = collection;
      keyCollection = new System.Collections.Generic.List<string>(collection.Keys);
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    // Type-safe iterator Current
    public System.Collections.Generic.KeyValuePair<string, KeyStatus> Current {
      // Checks run in order: not started, past the end, then no current pair.
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > currentSize - 1)
          throw new InvalidOperationException("Enumeration finished.");
        if (currentObject == null)
          throw new InvalidOperationException("Collection modified.");
        return (System.Collections.Generic.KeyValuePair<string, KeyStatus>)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Advances only while the next index is below the live size and that size still equals the
    /// snapshot; for example, with 3 keys at start, adding one mid-walk makes the size 4, so the
    /// next move fails and clears currentObject.
    /// </summary>
    public bool MoveNext() {
      int size = collectionRef.Count;
      bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
      if (moveOkay) {
        currentIndex++;
        string currentKey = keyCollection[currentIndex];
        currentObject = new System.Collections.Generic.KeyValuePair<string, KeyStatus>(currentKey, collectionRef[currentKey]);
      } else {
        currentObject = null;
      }
      return moveOkay;
    }

    /// <summary>
    /// The position is rewound before the size check, so even when this throws the enumerator is
    /// already back at the start.
    /// </summary>
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      if (collectionRef.Count != currentSize) {
        throw new InvalidOperationException("Collection modified.");
      }
    }

    /// <summary>
    /// Clears only the position; the map itself is left alone.
    /// </summary>
    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  /// <summary>
  /// Creates an empty native map owned by this wrapper.
  /// </summary>
  public KeyStatusMap() : this(CsapiCdmBasePINVOKE.new_KeyStatusMap__SWIG_0(), true) {
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Creates a new native map holding a copy of other's entries, owned by this wrapper.
  /// </summary>
  public KeyStatusMap(KeyStatusMap other) : this(CsapiCdmBasePINVOKE.new_KeyStatusMap__SWIG_1(KeyStatusMap.getCPtr(other)), true) {
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
  }

  private uint size() {
    uint ret = CsapiCdmBasePINVOKE.KeyStatusMap_size(swigCPtr);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool empty() {
    bool ret = CsapiCdmBasePINVOKE.KeyStatusMap_empty(swigCPtr);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Clear() {
    CsapiCdmBasePINVOKE.KeyStatusMap_Clear(swigCPtr);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
  }

  private KeyStatus getitem(string key) {
    KeyStatus ret = (KeyStatus)CsapiCdmBasePINVOKE.KeyStatusMap_getitem(swigCPtr, key);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void setitem(string key, KeyStatus x) {
    // The status crosses to native code as its int value.
    CsapiCdmBasePINVOKE.KeyStatusMap_setitem(swigCPtr, key, (int)x);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
  }

  public bool ContainsKey(string key) {
    bool ret = CsapiCdmBasePINVOKE.KeyStatusMap_ContainsKey(swigCPtr, key);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Add(string key, KeyStatus val) {
    CsapiCdmBasePINVOKE.KeyStatusMap_Add(swigCPtr, key, (int)val);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
  }

  public bool Remove(string key) {
    bool ret = CsapiCdmBasePINVOKE.KeyStatusMap_Remove(swigCPtr, key);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private IntPtr create_iterator_begin() {
    IntPtr ret = CsapiCdmBasePINVOKE.KeyStatusMap_create_iterator_begin(swigCPtr);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each call advances the shared native iterator by one; Keys depends on calling it exactly Count
  /// times.
  /// </summary>
  private string get_next_key(IntPtr swigiterator) {
    string ret = CsapiCdmBasePINVOKE.KeyStatusMap_get_next_key(swigCPtr, swigiterator);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void destroy_iterator(IntPtr swigiterator) {
    CsapiCdmBasePINVOKE.KeyStatusMap_destroy_iterator(swigCPtr, swigiterator);
    if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
  }

}

}
