/*
 * Models one resource of a device: a URI, a list of Property objects, and subscription and
 * notification state, with each scalar field guarded by a per-instance lock. BuildDetailInfo
 * refreshes the resource from service JSON in three steps. It resets existing values, updates or
 * appends properties by name, then adds post-only properties known for certain URIs. ApplyChanges
 * merges another copy into this one by property name. The GetJsonObject overloads pack properties
 * into a URI and Properties object for requests, and equality and hashing go by URI.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.IoT.Client.Json;

namespace Tizen.TV.Service.IoT.Client
{
    internal class Resource : IEquatable<Resource>, IResource
    {
        private readonly object Sync;
        private string _URI;
        /// <summary>
        /// Property list. Lookups go by Name, and AddProperty relies on Property equality by name
        /// to avoid duplicates.
        /// </summary>
        private ThreadSafeList<Property> _Properties;
        private bool _IsSubscribed;
        private string _Notification;

        internal Resource() : base()
        {
            Sync = new object();
            this._URI = string.Empty;
            this._Properties = new ThreadSafeList<Property>();
            this._IsSubscribed = false;
            this._Notification = string.Empty;
        }

        internal Resource(string uri) : base()
        {
            Sync = new object();
            this._URI = uri;
            this._Properties = new ThreadSafeList<Property>();
            this._IsSubscribed = false;
            this._Notification = string.Empty;
        }

        ~Resource()
        {
            this._Properties.Clear();
            this._Properties = null;
        }

        /// <summary>
        /// Each incoming property either updates the same-named one here through
        /// Property.ApplyChanges, or is appended when no property has that name. Properties that
        /// exist only here are kept.
        /// </summary>
        public void ApplyChanges(Resource other)
        {
            if (this.URI != other.URI)
            {
                Log.Error(Constant.tag, "different resource:" + this.URI + ", " + other.URI);
            }
            else
            {
                foreach (Property otherProperty in other._Properties)
                {
                    Property property = this.FindProperty(otherProperty.Name);
                    // FindProperty returns an unnamed Property when the name is missing, so a
                    // false IsValidObject means not found.
                    if (property.IsValidObject() == true)
                    {
                        property.ApplyChanges(otherProperty);
                    }
                    else
                    {
                        // The other resource's Property instance itself is appended here.
                        this.AddProperty(otherProperty);
                    }
                }
            }
        }

        public string URI
        {
            get
            {
                lock (Sync)
                {
                    return _URI;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._URI = value;
                }
            }
        }

        public string Notification
        {
            get
            {
                lock (Sync)
                {
                    return _Notification;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._Notification = value;
                }
            }
        }

        public bool IsSubscribed
        {
            get
            {
                lock (Sync)
                {
                    return _IsSubscribed;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._IsSubscribed = value;
                }
            }
        }

        public bool IsValidObject()
        {
            return this.URI != string.Empty ? true : false;
        }

        /// <summary>
        /// Returns the list field itself, so enumeration sees the same Property instances this
        /// resource updates.
        /// </summary>
        public IEnumerable<IProperty> Properties {
            get {
                return _Properties;
            }
        }

        /// <summary>
        /// Hashing and equality both go by URI only.
        /// </summary>
        public override int GetHashCode()
        {
            return this.URI.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Resource r = obj as Resource;
            if (r == null)
            {
                return false;
            }

            return this.Equals(r);
        }

        public bool Equals(Resource other)
        {
            if (other == null)
            {
                return false;
            }

            bool result = false;
            lock (Sync)
            {
                result = this.URI.Equals(other._URI);
            }
            return result;
        }

        /// <summary>
        /// Contains uses Property equality, so a property whose name is already present is not
        /// added again.
        /// </summary>
        public void AddProperty(Property property)
        {
            if (_Properties.Contains(property) == false)
            {
                _Properties.Add(property);
            }
        }

        /// <summary>
        /// Never returns null. A missing name yields a new unnamed property, or, with
        /// is_for_setvalue, a post-only String property with that name. Neither is added to the
        /// list.
        /// </summary>
        public Property FindProperty(string name, bool is_for_setvalue = false)
        {
            Property property = _Properties.Find(x => x.Name == name);
            if (property == null)
            {
                property = is_for_setvalue ? new Property(name) : new Property();
            }
            return property;
        }

        /// <summary>
        /// Looks up the property named by the JSON Name member, using an empty name when that
        /// member is missing or null; when no property matches, it returns a new unnamed property.
        /// </summary>
        private Property FindPropertyByJsonPropertyObject(JObject jsonPropertyObject)
        {
            string name = string.Empty;
            Property property;

            try
            {
                if (JToken.IsNull(jsonPropertyObject["Name"]) == false)
                {
                    name = jsonPropertyObject["Name"].ToString();
                }
            }
            catch (JsonException e)
            {
                Log.Info(Constant.tag, e.Message);
            }

            property = _Properties.Find(x => x.Name == name);
            Property ret = property == null ? new Property() : property;

            return ret;
        }

        /// <summary>
        /// The order of the steps matters. Existing values are reset first, so a property absent
        /// from the JSON does not keep its old value. Then each JSON property updates its match or
        /// is appended, then post-only properties are added, and then /oic/p is marked subscribed.
        /// </summary>
        public void BuildDetailInfo(JObject jsonObject)
        {
            try
            {
                if (JToken.IsNull(jsonObject["URI"]) == false)
                {
                    URI = jsonObject["URI"].ToString();
                }

                if (JToken.IsNull(jsonObject["Notification"]) == false)
                {
                    this.Notification = jsonObject["Notification"].ToString();
                }

                foreach(Property property in _Properties)
                {
                    property.ResetValue();
                }

                if (JToken.IsNull(jsonObject["Properties"]) == false)
                {
                    // A JsonException from here on ends the refresh early and skips the post-only
                    // and subscription steps below.
                    JArray JsonPropertiesObject = JArray.Parse(jsonObject["Properties"].ToString());
                    foreach (JObject propertyObject in JsonPropertiesObject)
                    {
                        Property property = FindPropertyByJsonPropertyObject(propertyObject);
                        // A not-found property is appended while still unnamed; the
                        // BuildDetailInfo call on the next line gives it its name.
                        if (property.IsValidObject() == false)
                        {
                            _Properties.Add(property);
                        }
                        property.BuildDetailInfo(propertyObject);
                    }
                }

                AddPostOnlyProperty();

                CheckUnchanged();
            }
            catch (JsonException e)
            {
                Log.Warn(Constant.tag, "error occur at Resource :: BuildDetailInfo");
                Log.Warn(Constant.tag, e.Message);
            }
        }

        /// <summary>
        /// With isForGet true, post-only properties are left out; with false, every property is
        /// listed. Each entry carries name, type and attributes but no value.
        /// </summary>
        public JObject GetJsonObject(bool isForGet = true)
        {
            JObject resource = new JObject();

            try {
                JArray properties = new JArray();
                foreach (Property prop in this.Properties)
                {
                    if (isForGet && prop.IsPostOnly)
                    {
                        continue;
                    }
                    properties.Add(prop.GetJsonObject());
                }

                resource = PackProperties(properties);
            }
            catch (JsonException e)
            {
                Log.Info(Constant.tag, e.Message);
            }

            return resource;
        }

        /// <summary>
        /// Builds a one-property body with the value converted to the property's type. Example: a
        /// non-observable Integer property "level" with "30" gives URI plus Properties [{"Name":
        /// "level", "Type": "Integer", "Attributes": "R", "Value": 30}]. An unknown name with
        /// is_for_setvalue gets the String type, so its value stays text.
        /// </summary>
        public JObject GetJsonObject(string propertyName, string propertyValue, bool is_for_setvalue = false) {
            JObject resource = new JObject();

            try {
                JArray properties = new JArray();

                Property p = FindProperty(propertyName, is_for_setvalue);
                JObject jsonProp = p.GetJsonObject(propertyValue);
                properties.Add(jsonProp);

                resource = PackProperties(properties);
            }
            catch (JsonException e)
            {
                Log.Info(Constant.tag, e.StackTrace);
            }

            return resource;
        }

        private JObject PackProperties(JArray propertiesObject)
        {
            JObject resource = new JObject();
            resource.Add("URI", URI);
            resource.Add("Properties", propertiesObject);

            return resource;
        }

        /// <summary>
        /// Post-only properties are not observable, start with an empty value, and are left out by
        /// GetJsonObject when isForGet is true.
        /// </summary>
        private Property BuildPostOnlyProperty(string propertyName, PropertyType type)
        {
            Property property = new Property();
            property.Name = propertyName;
            property.Type = type;
            property.IsObservable = false;
            property.Value = string.Empty;
            property.IsPostOnly = true;

            return property;
        }

        /// <summary>
        /// Adds the property only if no property with that name exists. Repeated refreshes
        /// therefore do not duplicate it, and a property the service already sent keeps its own
        /// type.
        /// </summary>
        private void AddPostOnlyProperty(string propertyName, PropertyType type)
        {
            Property p = _Properties.Find(x => x.Name == propertyName);
            if (p == null)
            {
                p = BuildPostOnlyProperty(propertyName, type);
                _Properties.Add(p);
            }
        }

        /// <summary>
        /// Any URI containing "/capability/videoStream" gets a boolean liveStream property. Two
        /// exact URIs each get one object- or string-typed property, and other URIs get none.
        /// </summary>
        private void AddPostOnlyProperty()
        {
            if (this.URI.Contains("/capability/videoStream") == true) {
                AddPostOnlyProperty("liveStream", PropertyType.Boolean);
            }
            else if (this.URI == "/sec/mde") {
                AddPostOnlyProperty("x.com.quavilor.mde.control", PropertyType.Object);
            }
            else if (this.URI == "/sec/networkaudio/playback") {
                AddPostOnlyProperty("x.com.quavilor.networkaudio.command", PropertyType.String);
            }
        }

        /// <summary>
        /// The /oic/p resource is marked subscribed after every refresh; other resources keep their
        /// current flag.
        /// </summary>
        private void CheckUnchanged()
        {
            if (this.URI.Equals("/oic/p"))
            {
                IsSubscribed = true;
            }
        }
    }
}
