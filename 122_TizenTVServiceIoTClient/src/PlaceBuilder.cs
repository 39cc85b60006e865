/*
 * Turns the places JSON from the IoT service into an InstanceManager holding places, groups,
 * devices, resources and modes. Build is the entry point. It first reads this TV's own device id
 * from the vconf signup info. It then walks each place's groups and their devices, skips filtered
 * devices and attaches resources. Only after all groups are done does it build the place's modes
 * against the devices collected for that place. Each entity parses its own JSON through
 * BuildDetailInfo, and Build links them by setting Place and Group and adding them to the manager.
 * Failures inside Build are logged, and the manager built so far is returned.
 */
extern alias TVSystem;
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.IoT.Client.Json;

namespace Tizen.TV.Service.IoT.Client
{
    internal class PlaceBuilder
    {
        /// <summary>
        /// The signed-in account uid is handed to every place built in one Build call; these
        /// helpers just create the object and let it parse its own JSON.
        /// </summary>
        private Place BuildPlaceInfo(JObject placeObject, string uid)
        {
            Place place = new Place();
            place.BuildDetailInfo(placeObject, uid);
            return place;
        }

        private Group BuildGroupInfo(JObject placeObject)
        {
            Group group = new Group();
            group.BuildDetailInfo(placeObject);
            return group;
        }

        /// <summary>
        /// IsCachedData is the top-level flag of the places JSON, so every device from one Build
        /// call gets the same value.
        /// </summary>
        private Device BuildDeviceInfo(JObject deviceObject, bool IsCachedData)
        {
            Device device = new Device();
            device.BuildDetailInfo(deviceObject, IsCachedData);
            return device;
        }

        /// <summary>
        /// devices is the list of non-filtered devices collected for the current place only, not
        /// for all places.
        /// </summary>
        private Mode BuildModeInfo(JObject modeObject, List<Device> devices)
        {
            Mode mode = new Mode();
            mode.BuildDetailInfo(modeObject, devices);
            return mode;
        }

        private Resource BuildResourceInfo(JObject resourceObject)
        {
            Resource resource = new Resource();
            resource.BuildDetailInfo(resourceObject);
            return resource;
        }

        private Property BuildPropertyInfo(JObject propertyObject)
        {
            Property property = new Property();
            property.BuildDetailInfo(propertyObject);
            return property;
        }

        /// <summary>
        /// Returns the array under key, or an empty JArray when the key is missing or null or its
        /// text fails to parse as an array.
        /// </summary>
        private JArray ParseObject(string key, JObject jsonObject)
        {
            try
            {
                // A missing key is raised as a JsonException so that both failure kinds end in the
                // same catch and log.
                if (JToken.IsNull(jsonObject[key]))
                {
                    throw new JsonException("There is no key: " + key);
                }
                return JArray.Parse(jsonObject[key].ToString());
            }
            catch (JsonException e)
            {
                Log.Info(Constant.tag, e.Message + key);
                return new JArray();
            }
        }

        /// <summary>
        /// Returns true for devices that Build skips: hub, bridge, wireless-router and
        /// mobile-presence device types, and the entry whose Id equals selfDI. Example: with selfDI
        /// "d1", a device of a plain type with Id "d1" is dropped; with selfDI empty, only the type
        /// check applies.
        /// </summary>
        private bool NeedFilterOut(JObject jsonObject, string selfDI)
        {
            if (JToken.IsNull(jsonObject["DeviceType"]) == false)
            {
                string device_type = jsonObject["DeviceType"].ToString();

                if (device_type == "x.com.st.d.hub"
                    || device_type == "x.com.st.d.bridge"
                    || device_type == "oic.d.wirelessrouter"
                    || device_type == "x.com.st.d.mobile.presence")
                {
                    Log.Info(Constant.tag, jsonObject["Name"].ToString() + "is filtered out");
                    return true;
                }
            }

            // An empty selfDI means the signup info gave no id, so no device can match as the TV
            // itself.
            if (selfDI == string.Empty)
            {
                return false;
            }

            if (JToken.IsNull(jsonObject["Id"]) == false)
            {
                string di = jsonObject["Id"].ToString();
                if (di == selfDI)
                {
                    Log.Info(Constant.tag, jsonObject["Name"].ToString() + "is filtered out [TV itself]");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the signup info JSON stored under a vconf key and returns its "di" member. It
        /// returns an empty string when the member is missing or null, when the text is not valid
        /// JSON, or when the JSON root is not an object, because the cast then throws
        /// InvalidCastException.
        /// </summary>
        private string GetThisTVThingDI()
        {
            string signupInfo = TVSystem::Tizen.TV.System.Vconf.GetString("db/iot/thing/signup_info");

            JObject place = null;

            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(signupInfo)))
                {
                    place = (JObject)JToken.ReadFrom(reader);
                    if (JToken.IsNull(place["di"]) == false)
                    {
                        return place["di"].ToString();
                    }
                }
            }
            catch (JsonException e)
            {
                Log.Info(Constant.tag, e.Message);
            }
            catch(InvalidCastException e)
            {
                Log.Info(Constant.tag, "Invalid Cast Exception : " + e.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Callers always get a manager back rather than an exception; after a failure it holds
        /// whatever was added before the throw.
        /// </summary>
        public InstanceManager Build(string placesJson)
        {
            InstanceManager c_mgr = new InstanceManager();

            try
            {
                // Read once per build and reused for every device check; an empty result turns off
                // the self filter.
                string selfDI = GetThisTVThingDI();

                JObject places_object = JObject.Parse(placesJson);

                // A value that cannot be converted to bool makes this cast throw, ending the build
                // before any place is read.
                bool IsCachedData = (bool)places_object["IsCachedData"];

                JArray places_array;
                // A Places value that is not an array yields an empty manager rather than an
                // error.
                if (places_object["Places"].Type == JTokenType.Array)
                {
                    places_array = places_object["Places"] as JArray;
                }
                else
                {
                    places_array = new JArray();
                }

                string uid;
                // The uid filled by this call is passed to every place below.
                ClientService.GetConnectedSsoUid(out uid);

                foreach (JObject place_object in places_array)
                {
                    Place place = BuildPlaceInfo(place_object, uid);

                    // Collects the kept devices from all groups of this place, so the modes below
                    // can be built against them.
                    List<Device> devices_in_place = new List<Device>();

                    JArray groups_array = (JArray)place_object["Groups"];
                    if (place_object["Groups"].Type == JTokenType.Array)
                    {
                        groups_array = place_object["Groups"] as JArray;
                    }
                    else
                    {
                        groups_array = new JArray();
                    }

                    // A place without groups gets one synthetic group holding the place's
                    // top-level Devices. Example: place Id "p1" gives a group with Id "p1_0", Name
                    // "DefaultGroup" and Index 1.
                    if (groups_array.Count == 0)
                    {
                        JObject DefaultGroup = new JObject();
                        DefaultGroup.Add("Name", "DefaultGroup");
                        DefaultGroup.Add("Id", place.Id + "_0");
                        DefaultGroup.Add("Icon", "url");
                        DefaultGroup.Add("Devices", (JArray)place_object["Devices"]);
                        DefaultGroup.Add("Index", 1);
                        groups_array.Add(DefaultGroup);
                    }

                    foreach (JObject group_object in groups_array)
                    {
                        Group group = BuildGroupInfo(group_object);

                        JArray devices_array;
                        if (group_object["Devices"].Type == JTokenType.Array)
                        {
                            devices_array = group_object["Devices"] as JArray;
                        }
                        else
                        {
                            devices_array = new JArray();
                        }
                        foreach (JObject device_object in devices_array)
                        {
                            // Filtered devices get no Device object and no resources, and they
                            // never reach the group, the manager or the mode device list.
                            if (NeedFilterOut(device_object, selfDI))
                            {
                                continue;
                            }
                            Device device = BuildDeviceInfo(device_object, IsCachedData);
                            // Each device keeps a reference to the place and group it was read
                            // under.
                            device.Place = place;
                            device.Group = group;

                            JArray resources_array;
                            if (device_object["Resources"].Type == JTokenType.Array)
                            {
                                resources_array = device_object["Resources"] as JArray;
                            }
                            else
                            {
                                resources_array = new JArray();
                            }
                            foreach (JObject resource_object in resources_array)
                            {
                                Resource resource = BuildResourceInfo(resource_object);
                                device.AddResource(resource);
                            }
                            // The device is registered in the group, the manager and this place's
                            // device list.
                            group.AddDevice(device);
                            c_mgr.AddDevice(device);
                            devices_in_place.Add(device);
                        }
                        place.AddGroup(group);
                    }

                    // Modes are read only after every group has been processed, so
                    // devices_in_place is complete when they are built.
                    JArray modes_array;
                    if (place_object["Modes"].Type == JTokenType.Array)
                    {
                        modes_array = place_object["Modes"] as JArray;
                    }
                    else
                    {
                        modes_array = new JArray();
                    }
                    foreach (JObject mode_object in modes_array)
                    {
                        Mode mode = BuildModeInfo(mode_object, devices_in_place);
                        mode.Place = place;
                        place.AddMode(mode);
                        c_mgr.AddMode(mode);
                    }
                    // The place is added to the manager last. If an exception fires mid-place, the
                    // devices and modes already added for it stay in the manager, but the place
                    // itself does not.
                    c_mgr.AddPlace(place);
                }
            }
            catch (ClientException e)
            {
                // Every handler only logs and falls through, so the partly filled manager is
                // returned.
                Log.Error(Constant.tag, e.StackTrace);
            }
            catch (JsonException e)
            {
                Log.Error(Constant.tag, e.StackTrace);
            }
            catch (InvalidCastException e)
            {
                Log.Error(Constant.tag, e.StackTrace);
                // Only cast failures raise the manager's error count; the other handlers leave it
                // unchanged.
                c_mgr.IncreaseErrorCount();
            }
            catch (Exception e)
            {
                Log.Error(Constant.tag, e.Message);
                Log.Error(Constant.tag, e.StackTrace);
            }

            return c_mgr;
        }

        /// <summary>
        /// Loads a JSON object from the file at the given path. A parse failure or a missing file
        /// is rethrown as a ClientException carrying the path.
        /// </summary>
        private JObject OpenBuildScript(string placeJson)
        {
            JObject jsonObject = null;

            try
            {
                using (StreamReader r = File.OpenText(placeJson))
                {
                    using (JsonTextReader reader = new JsonTextReader(r))
                    {
                        jsonObject = (JObject)JToken.ReadFrom(reader);
                    }
                }
            }
            catch (JsonException e)
            {
                throw new ClientException("open error: " + placeJson, e);
            }
            catch (FileNotFoundException e)
            {
                throw new ClientException("open error: " + placeJson, e);
            }

            return jsonObject;
        }

        /// <summary>
        /// Works like OpenBuildScript but parses the given text directly; the ClientException
        /// message includes the whole input text.
        /// </summary>
        private JObject OpenBuildString(string placeJson)
        {
            JObject jsonObject = null;

            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(placeJson)))
                {
                    jsonObject = (JObject)JToken.ReadFrom(reader);
                }
            }
            catch (JsonException e)
            {
                throw new ClientException("open error: " + placeJson, e);
            }

            return jsonObject;
        }
    }
}
