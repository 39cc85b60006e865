/*
 * Models one property of a device resource: a name, a declared type, an observable flag, a
 * post-only flag and a value kept as JSON text. Each field is read and written under a
 * per-instance lock, and equality and hashing go by Name alone. BuildDetailInfo fills the property
 * from service JSON, and ApplyChanges merges a newer copy into it. The GetJsonObject overloads
 * produce request JSON; the overload with a value converts the string to the declared type before
 * writing it.
 */
using System;
using System.Globalization;
using Tizen.TV.Service.IoT.Client.Json;

namespace Tizen.TV.Service.IoT.Client
{
    internal class Property : IEquatable<Property>, IProperty
    {
        /// <summary>
        /// Lock object used by every property accessor; each getter or setter holds it only for a
        /// single field access.
        /// </summary>
        private readonly object Sync;
        private string _Name;
        private PropertyType _Type;
        private bool _IsObservable;
        private string _Value;
        private bool _IsPostOnly;

        /// <summary>
        /// A property built here has an empty name, so IsValidObject is false;
        /// Resource.FindProperty returns one of these as its not-found result.
        /// </summary>
        internal Property() : base()
        {
            Sync = new object();
            this._Name = string.Empty;
            this._Type = PropertyType.String;
            this._IsObservable = false;
            this._Value = string.Empty;
            this._IsPostOnly = false;
        }

        /// <summary>
        /// Properties from this constructor start as post-only. Resource.FindProperty uses this
        /// form for an unknown name in a set request.
        /// </summary>
        internal Property(string property_name) : base()
        {
            Sync = new object();
            this._Name = property_name;
            this._Type = PropertyType.String;
            this._IsObservable = false;
            this._Value = string.Empty;
            this._IsPostOnly = true;
        }

        ~Property()
        {
        }

        public bool IsPostOnly
        {
            get
            {
                lock (Sync)
                {
                    return _IsPostOnly;
                }
            }
            set
            {
                lock (Sync)
                {
                    _IsPostOnly = value;
                }
            }
        }
        /// <summary>
        /// Copies other's value only when the names match and other's value is not empty; the type,
        /// flags and name are kept. A mismatched name is logged and nothing changes.
        /// </summary>
        public void ApplyChanges(Property other)
        {
            if (this._Name != other.Name)
            {
                Log.Error(Constant.tag, "different property:" + this._Name + ", " + other.Name);
            }
            else
            {
                // ResetValue never leaves an empty string, so a value that was reset is still
                // copied across here.
                if (other.Value != string.Empty)
                {
                    lock (Sync)
                    {
                        this._Value = other.Value;
                    }
                }
            }
        }

        public string Value
        {
            get
            {
                lock (Sync)
                {
                    return _Value;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._Value = value;
                }
            }
        }

        public string Name
        {
            get
            {
                lock (Sync)
                {
                    return _Name;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._Name = value;
                }
            }
        }

        public PropertyType Type
        {
            get
            {
                lock (Sync)
                {
                    return _Type;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._Type = value;
                }
            }
        }

        public bool IsObservable
        {
            get
            {
                lock (Sync)
                {
                    return _IsObservable;
                }
            }
            set
            {
                lock (Sync)
                {
                    this._IsObservable = value;
                }
            }
        }

        /// <summary>
        /// Hashing and equality use Name only, so two properties with the same name but different
        /// types or values count as equal. Resource.AddProperty relies on this to skip duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Property p = obj as Property;
            if (p == null)
            {
                return false;
            }

            return this.Equals(p);
        }

        public bool Equals(Property other)
        {
            if (other == null)
            {
                return false;
            }

            return this.Name.Equals(other.Name);
        }

        /// <summary>
        /// Valid means the name is not empty; Resource uses this to tell a found property from a
        /// not-found result.
        /// </summary>
        public bool IsValidObject()
        {
            return this.Name != string.Empty ? true : false;
        }

        /// <summary>
        /// Writes value as a typed JSON "Value". Any mismatch with Type throws a FormatException,
        /// which callers do not catch. Array types must hold JSON array text, e.g. "[1,2]"; the
        /// object type JSON object text.
        /// </summary>
        private void AddValue(JObject objectJson, string value)
        {
            // A Type not listed in these cases adds no Value member. Example: Integer "42" becomes
            // 42, and Float "1.5" becomes 1.5, parsed with the invariant culture so the device
            // locale does not change the result.
            switch(this.Type)
            {
                case PropertyType.Boolean:
                    objectJson.Add("Value", bool.Parse(value));
                    break;
                case PropertyType.Integer:
                    objectJson.Add("Value", Int32.Parse(value, CultureInfo.InvariantCulture));
                    break;
                case PropertyType.String:
                    objectJson.Add("Value", value);
                    break;
                case PropertyType.Float:
                    objectJson.Add("Value", double.Parse(value, CultureInfo.InvariantCulture));
                    break;
                case PropertyType.Double:
                    objectJson.Add("Value", double.Parse(value, CultureInfo.InvariantCulture));
                    break;
                case PropertyType.Object:
                        // Any JSON text is accepted here, including a bare scalar.
                        JToken objectValue = OpenBuildToken(value);
                        objectJson.Add("Value", objectValue);
                    break;
                case PropertyType.DoubleArray:
                case PropertyType.BooleanArray:
                case PropertyType.IntegerArray:
                case PropertyType.StringArray:
                case PropertyType.ObjectArray:
                case PropertyType.FloatArray:
                case PropertyType.Array:
                        // Text that parses as JSON but is not an array fails the cast to JArray in
                        // OpenBuildString.
                        JArray objectArray = OpenBuildString(value);
                        objectJson.Add("Value", objectArray);
                    break;
            }
        }

        /// <summary>
        /// Yields "R" or "RO"; BuildDetailInfo reads this back by looking for "O".
        /// </summary>
        private string GetAttributes()
        {
            string attribute = "R";

            if (this.IsObservable == true)
            {
                attribute = attribute + "O";
            }

            return attribute;
        }

        /// <summary>
        /// Writes Name, Type as the enum name (for example "Integer") and the attributes, but no
        /// value; Resource.GetJsonObject uses this form for the properties it lists.
        /// </summary>
        public JObject GetJsonObject()
        {
            JObject property = new JObject();
            property.Add("Name", Name);
            property.Add("Type", Type.ToString());
            property.Add("Attributes", GetAttributes());

            return property;
        }

        /// <summary>
        /// Adds the value converted by AddValue, so a value that does not match Type throws before
        /// anything is returned.
        /// </summary>
        public JObject GetJsonObject(string value)
        {
            JObject property = new JObject();
            property.Add("Name", Name);
            property.Add("Type", Type.ToString());
            property.Add("Attributes", GetAttributes());

            AddValue(property, value);

            return property;
        }

        /// <summary>
        /// Value becomes the JSON text of an object whose Value is an empty string, the same
        /// wrapped form BuildDetailInfo stores, rather than an empty string.
        /// </summary>
        public void ResetValue()
        {
            JObject valueObject = new JObject();
            valueObject.Add("Value", "");
            Value = valueObject.ToString();
        }

        /// <summary>
        /// Members are read in the order Name, Value, Type, Attributes, and missing or null members
        /// leave their fields unchanged. An unknown Type name makes Enum.Parse throw an
        /// ArgumentException, which is logged, and Attributes is then never read.
        /// </summary>
        public void BuildDetailInfo(JObject jsonObject)
        {
            try
            {
                if (JToken.IsNull(jsonObject["Name"]) == false)
                {
                    Name = jsonObject["Name"].ToString();
                }

                if (JToken.IsNull(jsonObject["Value"]) == false)
                {
                    // The raw value is stored wrapped: a JSON Value of 5 is kept as the text of
                    // the object {"Value": 5}, not as "5".
                    JObject valueObject = new JObject();
                    valueObject.Add("Value", jsonObject["Value"]);
                    Value = valueObject.ToString();
                }

                if (JToken.IsNull(jsonObject["Type"]) == false)
                {
                    this.Type = (PropertyType)Enum.Parse(typeof(PropertyType), jsonObject["Type"].ToString());
                }

                if (JToken.IsNull(jsonObject["Attributes"]) == false)
                {
                    string attribute = jsonObject["Attributes"].ToString();

                    // Any attribute string containing "O", such as "RO" or "RWO", sets the
                    // observable flag; a string without it clears the flag.
                    if (attribute.Contains("O") == true)
                    {
                        IsObservable = true;
                    }
                    else
                    {
                        IsObservable = false;
                    }
                }
            }
            catch (JsonException e)
            {
                Log.Warn(Constant.tag, "error occur at Property :: BuildDetailInfo");
                Log.Warn(Constant.tag, e.Message);
            }
            catch (ArgumentException e)
            {
                Log.Warn(Constant.tag, "error occur at Property :: BuildDetailInfo");
                Log.Warn(Constant.tag, e.Message);
            }
        }
        /// <summary>
        /// Parses any JSON token from the text; a parse failure becomes a ClientException with the
        /// input text in its message.
        /// </summary>
        private JToken OpenBuildToken(string placeJson)
        {
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new global::System.IO.StringReader(placeJson)))
                {
                    return JToken.ReadFrom(reader);
                }
            }
            catch (JsonException e)
            {
                throw new ClientException("open error: " + placeJson, e);
            }
        }

        private JArray OpenBuildString(string placeJson)
        {
            return (JArray)OpenBuildToken(placeJson);
        }
    }
}
