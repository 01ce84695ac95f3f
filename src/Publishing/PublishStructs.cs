/*
 * Value types and collections that describe publishing metadata. They cover a node id/name pair,
 * namespaced attributes, and property bags that group properties with a list of reference strings,
 * plus the ArrayList-backed collections behind them. Values enter through constructors or through
 * the collections' Add and indexer. The string and id setters on the value types accept only the
 * value already held and throw for anything else. A property bag owns one property collection and
 * one string collection, both created in its constructors and never replaced, so Properties and
 * References are never null.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// Pairs a node id with its name; the parameterless form starts at id 0 with a null name.
    /// </summary>
    public sealed class DwfNode
    {
        int m_InodeId;

        string m_SnodeName;
        
        public DwfNode (int nodeId, string nodeName)
        {
            this.m_InodeId = nodeId;
            this.m_SnodeName = nodeName;
        }
        
        public DwfNode ()
        {
            this.m_InodeId = 0;
            this.m_SnodeName = null;
        }

        public int NodeId
        {
            get
            {
                return this.m_InodeId;
            }
            set
            {
                // Setting the id is a check, not an assignment: a node built with id 5 accepts
                // NodeId = 5 and throws on 6.
                if(value != this.m_InodeId)
                {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }

        public string NodeName
        {
            get
            {
                return this.m_SnodeName;
            }
            set
            {
                if(value != this.m_SnodeName)
                {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }
    }


    /// <summary>
    /// One attribute qualified by a namespace prefix and its URL; the constructor takes the
    /// namespace pair first, then name and value.
    /// </summary>
    public sealed class EPlotAttribute
    {    
    
        private string m_Sname;
        private string m_Sns;
        private string m_SnsUrl;
        private string m_Svalue;
        
        public EPlotAttribute(string ns, string nsUrl, string name, string value) {
            m_Sname = name;
            m_Sns = ns;
            m_SnsUrl = nsUrl;
            m_Svalue = value;
        }
        
        public EPlotAttribute() {
            m_Sname = null;
            m_Sns = null;
            m_SnsUrl = null;
            m_Svalue = null;
        }
        
        private void setNull() {
            m_Sname = null;
            m_Sns = null;
            m_SnsUrl = null;
            m_Svalue = null;
        }

        public string Name
        {
            get
            {
                return this.m_Sname;
            }
            set {
                if(value != this.m_Sname) {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }
        
        
        public string Ns
        {
            get
            {
                return this.m_Sns;
            }
            set {
                if(value != this.m_Sns) {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }        
        
        public string NsUrl
        {
            get
            {
                return this.m_SnsUrl;
            }
            set {
                if(value != this.m_SnsUrl) {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        } 
        
        public string Value
        {
            get
            {
                return this.m_Svalue;
            }
            set {
                if(value != this.m_Svalue) {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }         
    }

 
    /// <summary>
    /// Holds EPlotAttribute items in an ArrayList; the constructor is internal, so instances come
    /// from owning types such as EPlotProperty.
    /// </summary>
    public sealed class EPlotAttributeCollection: ICollection
    {
        private ArrayList m_ALattributes;        
    
        internal EPlotAttributeCollection()
        {
            m_ALattributes = new ArrayList();
        }

        public void Add(EPlotAttribute value) {
            // Null attributes are skipped, so every stored entry is non-null.
            if (null != value)
            {
                m_ALattributes.Add(value);
            }
        }

        public void Clear() {
            m_ALattributes.Clear();
        }
        
        /// <summary>
        /// Copies items in order so item i lands at arr[index + i]; e.g. 3 items with index 2 fill
        /// slots 2, 3 and 4. There are no bounds or type checks here, so a short array or a wrong
        /// element type throws from Array.SetValue.
        /// </summary>
        public void CopyTo(System.Array arr, int index) {
            int index1 = 0;
            // An empty collection writes nothing and leaves arr untouched.
            if (0 < this.Count) {
                do {
                    arr.SetValue((object) this.m_ALattributes[index1], index1 + index);
                    index1 = index1 + 1;
                }
                while(index1 < this.Count);
            }
        }    
    
        /// <summary>
        /// Enumerates the backing ArrayList directly, so adding or inserting during enumeration
        /// makes the enumerator throw.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return this.m_ALattributes.GetEnumerator();
        }
        
        public int Count {
            get {
                int num;
                unsafe {
                    num = m_ALattributes.Count;
                }
                return num;
            }
        }      
        
        /// <summary>
        /// Reports the collection as unsynchronized and, below, gives a null SyncRoot, so callers
        /// that need a lock must supply their own.
        /// </summary>
        public bool IsSynchronized {
            get {
                bool result;
                unsafe {
                    result = false;
                }
                return result;
            }
        }        
    
        public object SyncRoot {
            get {
                object result;
                unsafe {
                    result = null;
                }
                return result;
            }        
        }        
        
        
        /// <summary>
        /// Reading casts the stored item, and an out-of-range index throws from the ArrayList.
        /// Writing inserts instead of replacing and shifts later items up: setting [1] on [A, B]
        /// gives [A, new, B]. An index equal to Count appends, while a null value or an index past
        /// Count is ignored. A negative index reaches Insert and throws.
        /// </summary>
        public EPlotAttribute this[int index] {
            get {
                EPlotAttribute res1;
                unsafe {
                    object res2 = m_ALattributes[index] ;
                    res1 = (EPlotAttribute) res2;
                }
                return res1;
            }
            set {
                if (null != value && index <= m_ALattributes.Count)
                {
                    unsafe
                    {
                        m_ALattributes.Insert(index, value);
                    }
                }
            }
        }
    } 
    
    public sealed class EPlotPropertyBag
    {
        private string m_Sid;
    
        private string m_SnamespaceLocation;
    
        private string m_SnamespaceUrl;
    
        private EPlotPropertyCollection m_EPPCpropertyCollection;
    
        private System.Collections.Specialized.StringCollection m_SCreferences;
    
        /// <summary>
        /// Constructor order is id, namespace URL, then namespace location, which differs from the
        /// property declaration order.
        /// </summary>
        public EPlotPropertyBag(string id, string namespaceUrl, string namespaceLocation) {
            this.m_Sid = id;
            this.m_SnamespaceUrl = namespaceUrl;
            this.m_SnamespaceLocation = namespaceLocation;
            this.m_SCreferences = new System.Collections.Specialized.StringCollection();
            this.m_EPPCpropertyCollection = new EPlotPropertyCollection();
        }
    
        public EPlotPropertyBag() {
            this.m_Sid = null;
            this.m_SnamespaceUrl = null;
            this.m_SnamespaceLocation = null;
            this.m_SCreferences = new System.Collections.Specialized.StringCollection();
            this.m_EPPCpropertyCollection = new EPlotPropertyCollection();
        }
    
        public string Id {
            get {
                return this.m_Sid;
            }
            set {
                if(value != m_Sid) {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }
    
        public string NamespaceLocation {
            get {
                return this.m_SnamespaceLocation;
            }
            set {
                if(value != m_SnamespaceLocation) {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }
    
        public string NamespaceUrl {
            get {
                return this.m_SnamespaceUrl;
            }
            set {
                if(value != m_SnamespaceUrl) {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception();
                }
            }
        }

        public EPlotPropertyCollection Properties {
            get {
                EPlotPropertyCollection result;
                unsafe {
                    result = m_EPPCpropertyCollection;
                }
                return result;
            }
        }
    
        public System.Collections.Specialized.StringCollection References {
            get {
                return this.m_SCreferences;            
            }
            // The setter refills the bag's own StringCollection instead of replacing it: it clears
            // the collection, then copies each string from value in order. Later changes to value
            // therefore do not reach the bag. A null value throws only after the existing
            // references are cleared. Assigning the bag's own References to itself leaves it
            // empty, since the clear runs first.
            set {
            
                this.m_SCreferences.Clear();
            
                int index = 0;
                if (0 < value.Count)
                {
                    do
                    {
                        this.m_SCreferences.Add(value[index]);
                        index = index + 1;
                    }
                    while( index < value.Count);
                }
            
            }
        }
    }   
    
    /// <summary>
    /// Same ArrayList-backed shape as the attribute collection, holding EPlotProperty items. Add
    /// drops null, and the indexer setter inserts rather than replaces under the same index rules.
    /// </summary>
    public sealed class EPlotPropertyCollection: ICollection
    {
        private ArrayList m_ALproperties;        
    
        internal EPlotPropertyCollection()
        {
            m_ALproperties = new ArrayList();
        }

        public void Add(EPlotProperty value) {
            if (null != value)
            {
                unsafe {
                    m_ALproperties.Add(value);
                }
            }
        }

        public void Clear() {
            m_ALproperties.Clear();
        }
        
        /// <summary>
        /// Writes item i to array[index + i] with no bounds checks; an empty collection writes
        /// nothing.
        /// </summary>
        public void CopyTo(System.Array array, int index) {
            int count = 0;
            if (0 < this.Count) {
                do {
                    array.SetValue((object) this.m_ALproperties[count], count + index);
                    count = count + 1;
                }
                while(count < this.Count);
            }
        }
    
        public IEnumerator GetEnumerator() {
            return this.m_ALproperties.GetEnumerator();
        }
        
        public int Count {
            get {
                return m_ALproperties.Count;
            }
        }
        
        public bool IsSynchronized {
            get {
                bool result;
                unsafe {
                    result = false;
                }
                return result;
            }
        }

        public object SyncRoot {
            get {
                object result;
                unsafe {
                    result = null;
                }
                return result;
            }
        }
    
    
        public EPlotProperty this[int index] {
            get {
                EPlotProperty res1;
                unsafe {
                    object res2 = m_ALproperties[index];
                    res1 = (EPlotProperty) res2;
                }
                return res1;
            }
            set {
                if (null != value && index <= m_ALproperties.Count)
                {
                    unsafe {
                        m_ALproperties.Insert(index, value);
                    }
                }
            }
        }
    }  
}
