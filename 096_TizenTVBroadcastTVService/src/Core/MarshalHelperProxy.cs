/*
 * Collects the arguments of one remote call and runs it. PushIn values go only into the request,
 * PushOut objects only receive the reply, and PushInOut objects do both. The order of pushes is
 * the wire order, because the request is inList serialized as a single list and the reply is read
 * back into outList element by element. Run serializes with the function code as the top-level
 * tag, sends through the connection and, for synchronous calls, fills outList in place from the
 * returned buffer.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Broadcast.TVService.Core
{
    internal class MarshalHelperProxy
    {
        public List<object> inList = new List<object>();
        public List<object> outList = new List<object>();
        /// <summary>
        /// Booleans are pushed as a byte 1 or 0, so they take one byte on the wire instead of the
        /// four that Marshal.SizeOf gives bool.
        /// </summary>
        public void PushIn(bool obj)
        {
            byte temp = 1;
            if (!obj)
            {
                temp = 0;
            }
            inList.Add(temp);
            Logger.Debug(string.Format("bool={0}", obj));
        }
        public void PushIn(object obj)
        {
            inList.Add(obj);
            Logger.Debug(string.Format("object obj={0}", obj));
        }
        public void PushInOut(bool obj)
        {
            byte temp = 1;
            if (!obj)
            {
                temp = 0;
            }
            inList.Add(temp);
            outList.Add(temp);
            Logger.Debug(string.Format("bool obj={0}", temp));
        }
        /// <summary>
        /// The same object reference goes into both lists, so it is serialized from its current
        /// state and then overwritten from the reply.
        /// </summary>
        public void PushInOut(object obj)
        {
            inList.Add(obj);
            outList.Add(obj);
            Logger.Debug(string.Format("object obj={0}", obj));
        }
        public void PushOut(bool obj)
        {
            byte temp = 1;
            if (!obj)
            {
                temp = 0;
            }
            outList.Add(temp);
            Logger.Debug(string.Format("bool obj={0}", temp));
        }
        public void PushOut(object obj)
        {
            outList.Add(obj);
            Logger.Debug(string.Format("object obj={0}", obj));
        }
        public bool Run(TVServiceAPIConnection IPCConnection, string interfaceName, string methodName, Int16 functionCode, bool asyncCall = false)
        {
            Logger.Debug("Run " + methodName);
            bool ret = false;
            using (Formatter intf = new Formatter())
            {
                // The function code becomes the tag of the outer list node, which Serializer masks
                // to 10 bits.
                global::Tizen.TV.Broadcast.TVService.Types.TagAttribute attChanInfomationListTag = new Types.TagAttribute(functionCode);
                intf.Serialize(attChanInfomationListTag, inList);
                using (MessageBuffer inBuf = new MessageBuffer())
                {
                    using (MessageBuffer outBuf = new MessageBuffer())
                    {
                        inBuf.PushConcatenated(intf.GetInputStream());
                        Logger.Debug(string.Format("inList size={0}, outList.size={1}", inList.Count, outList.Count));

                        if (asyncCall)
                        {
                            // Asynchronous calls never read a reply, so outList is left unchanged
                            // and ret is whatever CallAsync returns.
                            ret = IPCConnection.CallAsync(interfaceName, functionCode, inBuf);
                        }
                        else
                        {
                            if (IPCConnection.Call(interfaceName, functionCode, inBuf, outBuf))
                            {
                                // The whole reply is copied out of the native buffer and
                                // deserialized into outList, which must already hold one prepared
                                // object per reply node.
                                int bufferLength = (int)MessageBuffer.TCMessageBuffer_GetFullBufferSize(outBuf.Handle);
                                byte[] outArray = new byte[bufferLength];
                                outBuf.ReadConcatenated(outArray, bufferLength, 0);
                                intf.SerOutputStream(outArray, 0, bufferLength);
                                intf.Deserialize(outList);
                                ret = true;
                            }
                            else
                            {
                                ret = false;
                                Logger.Error("IPCConnection.Call false");
                            }
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Fills outList from a buffer received elsewhere; it returns true whenever no exception is
        /// thrown.
        /// </summary>
        public bool Load(MessageBuffer buffer)
        {
            using (Formatter intf = new Formatter())
            {
                int bufferLength = (int)MessageBuffer.TCMessageBuffer_GetFullBufferSize(buffer.Handle);
                byte[] outArray = new byte[bufferLength];
                buffer.ReadConcatenated(outArray, bufferLength, 0);
                intf.SerOutputStream(outArray, 0, bufferLength);
                intf.Deserialize(outList);
            }

            return true;
        }

        /// <summary>
        /// Both lists end up null, so any later Push, Run or Load on this instance throws
        /// NullReferenceException.
        /// </summary>
        public void Destroy()
        {
            inList.Clear();
            outList.Clear();
            inList.TrimExcess();
            outList.TrimExcess();
            inList = null;
            outList = null;
        }
    } /* End of MarshalHelperProxy*/
} /* End of namespace */
