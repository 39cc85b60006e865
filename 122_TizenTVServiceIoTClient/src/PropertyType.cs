using System;
namespace Tizen.TV.Service.IoT.Client{

    /// <summary>
    /// Each device resource has property list
    /// Depending upon the device type, resource will change.
    /// 
    /// example privacy devices has resource like camera, mic etc
    /// Each resource has property which can be get or set. 
    /// for ex: we can check the camera mute parameter using this properties.
    /// 
    /// PropertyType will classify the device property type.
    /// </summary>
	public enum PropertyType
    {
        /// <summary>
        /// Members have implicit values starting at 0, so new types must be added at the end to
        /// keep existing values. Array is the untyped list form.
        /// </summary>
        Boolean,
        Integer,
        String,
        Object,
        Float,
        Double,
        DoubleArray,
        BooleanArray,
        IntegerArray,
        StringArray,
        ObjectArray,
        FloatArray,
        Array,
    }
}
