/*
 * Holds a catalogue of device type identifier strings as public static readonly fields, for other
 * code to compare against the type a device reports. The values fall into three prefix families:
 * the "oic.d." group (plus one "oic.wk.d" entry), the "x.com.st.d." group, and a single
 * "x.com.quavilor." entry. The class has no methods and no per-instance state, so every member is
 * read through the class name and is set once when the type is initialized. Because the fields are
 * readonly rather than const, they are not compile-time constants and cannot be used as switch
 * case labels or attribute arguments, so callers compare them with equality checks or with a
 * lookup built from them.
 */
using Tizen;
using Tizen.Applications;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// C#'s default string equality is exact and case-sensitive, and every value here is lowercase.
    /// A reported type such as "OIC.D.TV" therefore does not equal DEVICE_TYPE_TV unless the caller
    /// lowercases it first.
    /// </summary>
    public class SmartThingsDeviceType
    {
        /// <summary>
        /// Device is representation of a physical three dimensional printer
        /// </summary>
        public static readonly string DEVICE_TYPE_3D_PRINTER = "oic.d.3dprinter";

        /// <summary>
        /// Speakers span three values: "oic.d.speaker" here, "oic.d.networkaudio" in
        /// DEVICE_TYPE_NETWORK_SPEAKER and "x.com.st.d.networkaudio" in
        /// DEVICE_TYPE_ST_NETWORK_AUDIO. A check meant to cover every speaker has to name all
        /// three.
        /// </summary>
        public static readonly string DEVICE_TYPE_ACTIVE_SPEAKER = "oic.d.speaker";

        public static readonly string DEVICE_TYPE_AIR_COMPRESSOR = "oic.d.aircompressor";

        public static readonly string DEVICE_TYPE_AIR_CONDITIONER = "oic.d.airconditioner";

        public static readonly string DEVICE_TYPE_AIR_PURIFIER = "oic.d.airpurifier";

        public static readonly string DEVICE_TYPE_AIR_QUALITY_MONITOR = "oic.d.airqualitymonitor";

        public static readonly string DEVICE_TYPE_AUDIO_SYSTEM = "oic.d.audiosystem";

        public static readonly string DEVICE_TYPE_AV_PLAYER = "oic.d.avplayer";

        public static readonly string DEVICE_TYPE_BATHROOM_GENERAL = "oic.d.bathroomdevice";

        public static readonly string DEVICE_TYPE_BATTERY = "oic.d.battery";

        public static readonly string DEVICE_TYPE_BATTERY_CHARGER = "oic.d.batterycharger";

        /// <summary>
        /// Uses the "x.com.quavilor." vendor prefix, unlike the "x.com.st.d." group below. Matching
        /// code that branches on prefix must treat it as a third family.
        /// </summary>
        public static readonly string DEVICE_TYPE_BD_PLAYER = "x.com.quavilor.bdplayer";

        public static readonly string DEVICE_TYPE_BLIND = "oic.d.blind";

        public static readonly string DEVICE_TYPE_BLOOD_PRESSURE_MONITOR = "oic.d.bloodpressuremonitor";

        public static readonly string DEVICE_TYPE_BODY_SCALE = "oic.d.bodyscale";

        public static readonly string DEVICE_TYPE_BODY_THERMOMETER = "oic.d.bodythermometer";

        public static readonly string DEVICE_TYPE_BUSINESS_EQUIPMENT = "oic.d.businessequipment";

        public static readonly string DEVICE_TYPE_CAMERA = "oic.d.camera";

        public static readonly string DEVICE_TYPE_CLOTHES_WASHER_DRYER = "oic.d.washerdryer";

        public static readonly string DEVICE_TYPE_COFFEE_MACHINE = "oic.d.coffeemachine";

        public static readonly string DEVICE_TYPE_COMPUTER = "oic.d.pc";

        public static readonly string DEVICE_TYPE_CONDENSER = "oic.d.condenser";

        public static readonly string DEVICE_TYPE_CONDENSING_UNIT = "oic.d.condensingunit";

        /// <summary>
        /// The "x.com.st.d." group has its own contact sensor value, DEVICE_TYPE_ST_CONTACT_SENSOR.
        /// A device of either family matches only one of the two fields.
        /// </summary>
        public static readonly string DEVICE_TYPE_CONTACT_SENSOR = "oic.d.sensor.contact";

        public static readonly string DEVICE_TYPE_COOKER_HOOD = "oic.d.cookerhood";

        public static readonly string DEVICE_TYPE_COOKTOP = "oic.d.cooktop";

        public static readonly string DEVICE_TYPE_DATA_STORAGE_UNIT = "oic.d.datastorageunit";

        public static readonly string DEVICE_TYPE_DECORATIVE_LIGHTING = "oic.d.lighdecorative";

        public static readonly string DEVICE_TYPE_DEHUMIDIFIER = "oic.d.dehumidifier";

        public static readonly string DEVICE_TYPE_DESKTOP_PC = "oic.d.desktoppc";

        public static readonly string DEVICE_TYPE_DISHWASHER = "oic.d.dishwasher";

        public static readonly string DEVICE_TYPE_DISPLAY = "oic.d.display";

        public static readonly string DEVICE_TYPE_DOOR = "oic.d.door";

        public static readonly string DEVICE_TYPE_DRYER = "oic.d.dryer";

        public static readonly string DEVICE_TYPE_ELECTRIC_METER = "oic.d.electricmeter";

        public static readonly string DEVICE_TYPE_ELECTRIC_VEHICLE_CHARGER = "oic.d.electricvehiclecharger";

        public static readonly string DEVICE_TYPE_ELECTRONICS = "oic.d.smallelectrical";

        public static readonly string DEVICE_TYPE_EMERGENCY_LIGHTING = "oic.d.lightemergency";

        public static readonly string DEVICE_TYPE_ENERGY_GENERATOR = "oic.d.energygenerator";

        public static readonly string DEVICE_TYPE_EXERCISE_MACHINE = "oic.d.exercisemachine";

        public static readonly string DEVICE_TYPE_FAN = "oic.d.fan";

        public static readonly string DEVICE_TYPE_FIREPLACE = "oic.d.fireplace";

        public static readonly string DEVICE_TYPE_FITNESS_DEVICE = "oic.d.fitnessdevice";

        public static readonly string DEVICE_TYPE_FOOD_PROBE = "oic.d.foodprobe";

        public static readonly string DEVICE_TYPE_FREEZER = "oic.d.freezer";

        public static readonly string DEVICE_TYPE_FURNACE = "oic.d.furnace";

        public static readonly string DEVICE_TYPE_GAME_CONSOLE = "oic.d.gameconsole";

        public static readonly string DEVICE_TYPE_GARAGE_DOOR = "oic.d.garagedoor";

        /// <summary>
        /// "oic.d.sensor" is a prefix of "oic.d.sensor.contact". A StartsWith test on this value is
        /// true for both, while exact equality tells them apart.
        /// </summary>
        public static readonly string DEVICE_TYPE_GENERIC_SENSOR = "oic.d.sensor";

        public static readonly string DEVICE_TYPE_GLUCOSE_METER = "oic.d.glucosemeter";

        public static readonly string DEVICE_TYPE_GRINDER = "oic.d.grinder";

        public static readonly string DEVICE_TYPE_HANDSET = "oic.d.handset";

        public static readonly string DEVICE_TYPE_HUMIDIFIER = "oic.d.humidifier";

        public static readonly string DEVICE_TYPE_HVAC = "oic.d.hvac";

        public static readonly string DEVICE_TYPE_ICE_MACHINE = "oic.d.icemachine";

        public static readonly string DEVICE_TYPE_KETTLE = "oic.d.kettle";

        public static readonly string DEVICE_TYPE_LIGHT = "oic.d.light";

        public static readonly string DEVICE_TYPE_LIGHTING_CONTROLS = "oic.d.lightingcontrol";

        public static readonly string DEVICE_TYPE_MEDICAL_DEVICE = "oic.d.medicaldevice";

        public static readonly string DEVICE_TYPE_MICRO_OVEN = "oic.d.microoven";

        /// <summary>
        /// "oic.d.microwave" and "oic.d.microoven" in DEVICE_TYPE_MICRO_OVEN are separate values,
        /// so equality with one never matches a device reporting the other.
        /// </summary>
        public static readonly string DEVICE_TYPE_MICROWAVE_OVEN = "oic.d.microwave";

        public static readonly string DEVICE_TYPE_MUSICAL_INSTRUMENT = "oic.d.musicalinstrument";

        public static readonly string DEVICE_TYPE_NETWORK_SPEAKER = "oic.d.networkaudio";

        public static readonly string DEVICE_TYPE_NETWORKING_EQUIPMENT = "oic.d.networking";

        public static readonly string DEVICE_TYPE_NOTEBOOK_PC = "oic.d.notebookpc";

        public static readonly string DEVICE_TYPE_OPTICAL_AUGMENTED_RFID_READER = "oic.d.orfid";

        public static readonly string DEVICE_TYPE_OVEN = "oic.d.oven";

        /// <summary>
        /// This value does not begin with "oic.d.", so a test such as StartsWith("oic.d.") returns
        /// false for it even though it shares the "oic." root.
        /// </summary>
        public static readonly string DEVICE_TYPE_OTHERS = "oic.wk.d";

        public static readonly string DEVICE_TYPE_PERSONAL_HEALTH_DEVICE = "oic.d.personalhealthdevice";

        public static readonly string DEVICE_TYPE_PORTABLE_ELETRONICS = "oic.d.portableelectronics";

        public static readonly string DEVICE_TYPE_PORTABLE_HVAC = "oic.d.hvacportable";

        public static readonly string DEVICE_TYPE_PORTABLE_STOVE = "oic.d.portablestove";

        public static readonly string DEVICE_TYPE_PRINTER = "oic.d.printer";

        public static readonly string DEVICE_TYPE_PRINTER_MULTI_FUNCTION = "oic.d.multifunctionprinter";

        public static readonly string DEVICE_TYPE_PUMP = "oic.d.pump";

        public static readonly string DEVICE_TYPE_RANGE = "oic.d.range";

        public static readonly string DEVICE_TYPE_RECEIVER = "oic.d.receiver";

        public static readonly string DEVICE_TYPE_REFRIGERATOR = "oic.d.refrigerator";

        public static readonly string DEVICE_TYPE_ROBOT_CLEANER = "oic.d.robotcleaner";

        public static readonly string DEVICE_TYPE_SCANNER = "oic.d.scanner";

        public static readonly string DEVICE_TYPE_SECURITY_PANEL = "oic.d.securitypanel";

        public static readonly string DEVICE_TYPE_SERVER = "oic.d.server";

        public static readonly string DEVICE_TYPE_SET_TOP_BOX = "oic.d.stb";

        public static readonly string DEVICE_TYPE_SMART_LOCK = "oic.d.smartlock";

        public static readonly string DEVICE_TYPE_SMART_PLUG = "oic.d.smartplug";

        /// <summary>
        /// This field holds the same string as DEVICE_TYPE_SMART_PLUG, so a device reporting
        /// "oic.d.smartplug" equals both. A dictionary keyed by these values would throw on Add, or
        /// keep only the later name on indexer assignment, for this pair.
        /// </summary>
        public static readonly string DEVICE_TYPE_SMARTPLUG = "oic.d.smartplug";

        public static readonly string DEVICE_TYPE_SMOKE_DETECTOR = "oic.d.smokedetector";

        public static readonly string DEVICE_TYPE_STEAM_CLOSET = "oic.d.steamcloset";

        public static readonly string DEVICE_TYPE_SWITCH = "oic.d.switch";

        public static readonly string DEVICE_TYPE_TELEPHONY = "oic.d.telephonydevice";

        public static readonly string DEVICE_TYPE_THERMOSTAT = "oic.d.thermostat";

        /// <summary>
        /// "oic.d.tv" is distinct from "oic.d.display", "oic.d.stb" and "oic.d.media.renderer", so
        /// equality with this field covers none of those.
        /// </summary>
        public static readonly string DEVICE_TYPE_TV = "oic.d.tv";

        public static readonly string DEVICE_TYPE_UPNP_MEDIA_RENDERER = "oic.d.media.renderer";

        public static readonly string DEVICE_TYPE_VENDING_MACHINE = "oic.d.vendingmachine";

        public static readonly string DEVICE_TYPE_WASHER = "oic.d.washer";

        public static readonly string DEVICE_TYPE_WATER_DISPENSER = "oic.d.waterdispenser";

        public static readonly string DEVICE_TYPE_WATER_HEATER = "oic.d.waterheater";

        public static readonly string DEVICE_TYPE_WATER_VALVE = "oic.d.watervalve";

        public static readonly string DEVICE_TYPE_WINDOW = "oic.d.window";

        public static readonly string DEVICE_TYPE_WIRELESS_ROUTER = "oic.d.wirelessrouter";

        /// <summary>
        /// From here on every value starts with "x.com.st.d.". Several of them describe the same
        /// kind of device as an "oic.d." entry but with a different string. For example,
        /// "x.com.st.d.airqualitysensor" here differs from "oic.d.airqualitymonitor" in both prefix
        /// and suffix, so matching one kind of device can take two fields.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_AIR_QUALITY_MONITOR = "x.com.st.d.airqualitysensor";

        /// <summary>
        /// Players are spread over "oic.d.avplayer", "x.com.quavilor.bdplayer" and this value, and
        /// the last two differ even after their prefixes ("bdplayer" versus "blurayplayer").
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_BLU_RAY_PLAYER = "x.com.st.d.blurayplayer";

        /// <summary>
        /// The suffix here is "scale", not "bodyscale" as in DEVICE_TYPE_BODY_SCALE, so stripping
        /// the prefixes does not make the two equal.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_BODY_SCALE = "x.com.st.d.scale";

        public static readonly string DEVICE_TYPE_ST_BRIDGE = "x.com.st.d.bridge";

        public static readonly string DEVICE_TYPE_ST_CAR = "x.com.st.d.car";

        /// <summary>
        /// Seven values share the "x.com.st.d.sensor." prefix: contact, moisture, motion,
        /// multifunction, presence, smoke and vision. A StartsWith("x.com.st.d.sensor.") test
        /// matches all seven and nothing else in this class. For example, it is false for
        /// "x.com.st.d.airqualitysensor", which has no dot before "sensor".
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_CONTACT_SENSOR = "x.com.st.d.sensor.contact";

        /// <summary>
        /// The part after the prefix, "cooktop", is the same as in DEVICE_TYPE_COOKTOP. The same
        /// holds for the humidifier, steam closet and water heater pairs, so comparing only the
        /// text after the last prefix dot would treat each pair as one type.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_COOKTOP = "x.com.st.d.cooktop";

        public static readonly string DEVICE_TYPE_ST_DOORBELL = "x.com.st.d.doorbell";

        public static readonly string DEVICE_TYPE_ST_ELEVATOR = "x.com.st.d.elevator";

        public static readonly string DEVICE_TYPE_ST_GAS_VALVE = "x.com.st.d.gasvalve";

        public static readonly string DEVICE_TYPE_ST_HEALTH_TRACKER = "x.com.st.d.healthtracker";

        public static readonly string DEVICE_TYPE_ST_HUMIDIFIER = "x.com.st.d.humidifier";

        public static readonly string DEVICE_TYPE_ST_IR_REMOTE = "x.com.st.d.irblaster";

        public static readonly string DEVICE_TYPE_ST_IRRIGATION = "x.com.st.d.irrigation";

        /// <summary>
        /// "x.com.st.d.mobile.presence" falls outside the "x.com.st.d.sensor." prefix. An
        /// EndsWith(".presence") test matches both this value and DEVICE_TYPE_ST_SENSOR_PRESENCE.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_MOBILE_PRESENCE = "x.com.st.d.mobile.presence";

        public static readonly string DEVICE_TYPE_ST_MOISTURE_SENSOR = "x.com.st.d.sensor.moisture";

        public static readonly string DEVICE_TYPE_ST_MOTION_SENSOR = "x.com.st.d.sensor.motion";

        public static readonly string DEVICE_TYPE_ST_MULTIFUNCTION_SENSOR = "x.com.st.d.sensor.multifunction";

        public static readonly string DEVICE_TYPE_ST_NETWORK_AUDIO = "x.com.st.d.networkaudio";

        public static readonly string DEVICE_TYPE_ST_POWER_METER = "x.com.st.d.energymeter";

        public static readonly string DEVICE_TYPE_ST_REMOTE_CONTROLLER = "x.com.st.d.remotecontroller";

        public static readonly string DEVICE_TYPE_ST_SENSOR_PRESENCE = "x.com.st.d.sensor.presence";

        /// <summary>
        /// The smoke value's suffix "sensor.smoke" does not resemble "oic.d.smokedetector", so a
        /// smoke check needs both fields named explicitly.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_SENSOR_SMOKE = "x.com.st.d.sensor.smoke";

        /// <summary>
        /// "x.com.st.d.settop" shares no suffix with "oic.d.stb" in DEVICE_TYPE_SET_TOP_BOX. Both
        /// must be listed to catch set-top boxes from either family.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_SET_TOP_BOX = "x.com.st.d.settop";

        public static readonly string DEVICE_TYPE_ST_SIREN = "x.com.st.d.siren";

        public static readonly string DEVICE_TYPE_ST_SMARTTHING_HUB = "x.com.st.d.hub";

        public static readonly string DEVICE_TYPE_ST_STEAM_CLOSET = "x.com.st.d.steamcloset";

        public static readonly string DEVICE_TYPE_ST_STOVE = "x.com.st.d.stove";

        public static readonly string DEVICE_TYPE_ST_VENT = "x.com.st.d.vent";

        /// <summary>
        /// "x.com.st.d.sensor.vision" belongs to the sensor prefix group. It has no "oic.d."
        /// counterpart, unlike DEVICE_TYPE_CAMERA's "oic.d.camera", which is a separate value.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_VISION_SENSOR = "x.com.st.d.sensor.vision";

        public static readonly string DEVICE_TYPE_ST_VOICE_ASSISTANCE = "x.com.st.d.voiceassistance";

        public static readonly string DEVICE_TYPE_ST_WATER_HEATER = "x.com.st.d.waterheater";

        /// <summary>
        /// "x.com.st.d.winecellar" has no "oic.d." counterpart in this class, so a device reporting
        /// it matches only this field.
        /// </summary>
        public static readonly string DEVICE_TYPE_ST_WINE_CELLAR = "x.com.st.d.winecellar";
    }
}
