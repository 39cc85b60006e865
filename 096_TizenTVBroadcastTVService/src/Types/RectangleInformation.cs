using System;
using Tizen.TV.Broadcast.TVService.Core;
using static Tizen.TV.Broadcast.TVService.Core.Formatter;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.Types

{
    public class RectangleInformation : ISpecialMarshal
    {
        public enum Tag
        {
            /// <summary>
            /// Declared order is X, Y, Height, Width, so Width carries tag 3 and Height tag 2,
            /// while SerializeRunner writes width before height.
            /// </summary>
            X,
            Y,
            Height,
            Width
        }

        /// <summary>
        /// Represents rectangle public properties.
        /// </summary>
        /// @{
        [TagAttribute(Tag.X)]
        private int _x;
        public int X
        {
            get { return _x; }
            set { _x = value; }
        }

        [TagAttribute(Tag.Y)]
        private int _y;
        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        [TagAttribute(Tag.Width)]
        private int _width;
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        [TagAttribute(Tag.Height)]
        private int _height;
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }
        /// @}

        /// <summary>
        /// Default constructor of RectangleInformation class.
        /// </summary>
        public RectangleInformation()
        {
            _x = 0;
            _y = 0;
            _width = 0;
            _height = 0;
        }

        /// <summary>
        /// Constructor with all parameters.
        /// </summary>
        /// <param name="dataX">X-coordinate on a window you want to project</param>
        /// <param name="dataY">Y-coordinate on a window you want to project</param>
        /// <param name="dataWidth">Width on a window you want to project</param>
        /// <param name="dataHeight">Height on a window you want to project</param>
        public RectangleInformation(int dataX, int dataY, int dataWidth, int dataHeight)
        {
            _x = dataX;
            _y = dataY;
            _width = dataWidth;
            _height = dataHeight;
        }

        /// <summary>
        /// Copies the values of this rect to another.
        /// </summary>
        /// <param name="rect">the value of rect</param>
        public void CopyToRect(RectangleInformation rect)
        {
            if (rect != null)
            {
                _x = rect.X;
                _y = rect.Y;
                _width = rect.Width;
                _height = rect.Height;
            }
        }

        /// <summary>
        /// Converts this rect to another primitive types.
        /// </summary>
        /// <param name="cx">the value of x</param>
        /// <param name="cy">the value of y</param>
        /// <param name="cwidth">the value of width</param>
        /// <param name="cheight">the value of height</param>
        public void CopyToValue(int cx, int cy, int cwidth, int cheight)
        {
            _x = cx;
            _y = cy;
            _width = cwidth;
            _height = cheight;
        }

        /// <summary>
        /// Initializes all values to 0 at once.
        /// </summary>
        public void Initialization()
        {
            _x = 0;
            _y = 0;
            _width = 0;
            _height = 0;
        }

        /// <summary>
        /// Writes this rectangle as one leaf node: a header, four 4-byte placeholders, then the
        /// four values in a fixed order.
        /// </summary>
        internal void SerializeRunner(TagAttribute objTagData, object obj)
        {
            Logger.Debug(string.Format("Start SerializeRunner obj={0}", obj));

            // Writing a data header to stream for Type flag with TAG number
            serializer.WriteHeader(global::Tizen.TV.Broadcast.TVService.Core.Formatter.TreeNodeType.LeafVariable, objTagData);

            //After writeHeader, GetStreamPosition() will return start posion of array element
            long cStart = serializer.GetStreamPosition();

            //After the position of stream, We add dummy string (4 bytes) for length of handling Tag and Type.
            serializer.WriteDummyLength();

            //After the position of stream, We add dummy string (4 bytes) for length of number of element.
            serializer.WriteDummyLength();

            //After the position of stream, We add dummy string (4 bytes) for length of subtree.
            serializer.WriteDummyLength();

            //After the position of stream, We add dummy string (4 bytes) for subtree length to use length of element.
            serializer.WriteDummyLength();

            // after this function called, stream has elements of array.
            serializer.WriteStructedObject(_x);
            // The write order X, Y, width, height is the wire order the reader expects; changing
            // it swaps fields on the other side.
            serializer.WriteStructedObject(_y);
            serializer.WriteStructedObject(_width);
            serializer.WriteStructedObject(_height);

            // Fills the first placeholder with the byte count after it; the 4 subtracted is that
            // placeholder's own size, e.g. 4 placeholders plus 4 ints gives 32 bytes written,
            // stored as 28.
            serializer.Writelenth(cStart, (int)(serializer.GetStreamLength() - cStart) - 4);

            Logger.Debug("Finished SerializeRunner");
        }
        void ISpecialMarshal.Serialize(Serializer serializer, TagAttribute attr)
        {
            Logger.Debug("Start Serialize");
            // The serializer is kept in a field because SerializeRunner reads it from there rather
            // than taking it as a parameter; it must be set before that call.
            this.serializer = serializer;
            SerializeRunner(attr, this);
            Logger.Debug("Finished Serialize");
        }

        //Deserialize related function group D
        internal void DeserializeRunner(object obj)
        {
            Logger.Debug("just call DeserializeRunnerTypes");
            deserializer.DeserializeRunnerTypes(obj);
        }
        void ISpecialMarshal.Deserialize(Deserializer deserializer)
        {
            // Like Serialize, the field must be set before the runner, which reads it.
            this.deserializer = deserializer;
            DeserializeRunner(this);
        }
        private Serializer serializer;
        private Deserializer deserializer;
    }

}
