/*
 * Records call traces through a native bridge: each instance holds the call site it was made for,
 * and each call reports that site with a site number and the arguments and results as JSON text. A
 * process-wide list of (line, file) keys gives each distinct site its number in first-seen order,
 * and the site is flagged as new on its first report. HScope sends one record. The CallMethod
 * overloads look the target method up by reflection, send a begin record with the inputs, invoke
 * the method, copy back any by-ref results and send an end record with those results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Reflection;
using Tizen.TV.System.HT;

namespace Tizen.TV.System.HT
{
    public class HTraceContext
    {
        /// <summary>
        /// Shared by all instances and threads. It holds UniqueKey objects in the order their sites
        /// were first seen, and an entry's position fixes that site's number, so this class only
        /// ever appends to it.
        /// </summary>
        private static ArrayList uniqueList = new ArrayList();
        const int FileIndex = 0;
        const int LineNumIndex = 1;
        const int FuncNameIndex = 2;
        const int CallerInfoIndex = 3;
        const int IndexOfOut1 = 0;
        const int IndexOfOut2 = 1;
        const int IndexOfOut3 = 2;
        const int OutParamCnt1 = 1;
        const int OutParamCnt2 = 2;
        const int OutParamCnt3 = 3;

        /// <summary>
        /// Set once by the constructor and read by every trace call; instances carry no other
        /// state.
        /// </summary>
        string callerFileName = null;
        int callerLineNumber;
        string callerFunc = null;

        /// <summary>
        /// HistoryTrace.ContextInfo passes the compiler-filled caller path, line and member name
        /// straight into this constructor.
        /// </summary>
        public HTraceContext(string fileName, int lineNumber, string memberName)
        {
            // Keeps only the text after the last backslash: "C:\src\Player.cs" gives "Player.cs",
            // while "/home/src/Player.cs" has no backslash and is kept whole. Sites are keyed on
            // this trimmed name, so same-named files in different folders at the same line share
            // one site number. A null fileName throws here.
            string[] split_words = fileName.Split('\\');
            callerFileName = split_words[split_words.Length - 1];

            callerLineNumber = lineNumber;
            callerFunc = memberName;
        }

        /// <summary>
        /// Looks up this context's file and line in the shared unique-key list and appends it when
        /// absent. The site number is the key's index in the shared list plus one. If the key is
        /// absent, the loop ends with the count equal to the list length, and that is the index
        /// the appended key gets. With two sites known, a new site becomes number 3. The lookup
        /// and the add run under a lock on the list.
        /// </summary>
        private uint FindOrAddSite(out bool newLine)
        {
            newLine = true;
            uint uniquCount = 0;
            lock (uniqueList)
            {
                foreach (UniqueKey uniqueKey in uniqueList)
                {
                    // The fields are compared by value, not the key objects by identity, so every
                    // HTraceContext made for the same place maps to the same entry.
                    if (uniqueKey.lineNum == callerLineNumber && uniqueKey.filePath == callerFileName)
                    {
                        newLine = false;
                        break;
                    }
                    uniquCount++;
                }

                if (newLine)
                {
                    uniqueList.Add(new UniqueKey(callerLineNumber, callerFileName));
                }
            }
            // On a match the count stops at the matching index, because the break comes before the
            // increment; a match on the first key returns 0.
            return uniquCount;
        }

        /// <summary>
        /// Sends a single trace record for this context's site, with args rendered as a JSON object
        /// of strings keyed by position. HScope(5, "on") sends {"0": "5", "1": "on"} with
        /// indentation. Each argument's ToString is called, so a null argument throws before
        /// anything is sent. No method is invoked and no end record follows.
        /// </summary>
        public void HScope(params object[] args)
        {
            Dictionary<string, string> paramJson = new Dictionary<string, string>();
            var options = new JsonSerializerOptions { WriteIndented = true };
            for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
            {
                paramJson.Add(paramIndex.ToString(), args[paramIndex].ToString());
            }
            string jsonString = JsonSerializer.Serialize(paramJson, options);
            string paramValue = jsonString.ToString();
            IntPtr paramValueResult = Marshal.StringToHGlobalAnsi(paramValue);

            bool newLine;
            // The site lookup comes after serialization, so an argument that throws leaves the
            // shared list untouched.
            uint uniquCount = FindOrAddSite(out newLine);

            // Site numbers sent over the bridge are 1-based: index 0 in the shared list goes out
            // as 1.
            HistoryTrace_Bridge.hscope_bridge(uniquCount + 1, newLine,
                                              Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                                              Marshal.StringToHGlobalAnsi(callerFunc), paramValueResult);
        }

        /// <summary>
        /// Invokes a public parameterless method named function on myObject between a begin record
        /// and an end record. The lookup asks for an empty parameter list, so an overload that
        /// takes arguments is never picked. With no match it logs the name, sends nothing and
        /// returns false, the same value a matched method returning false gives. Otherwise it
        /// returns the method's own return value, which is null for a void method.
        /// </summary>
        public object CallMethod(object myObject, string function)
        {
            object returnFuncValue = false;
            MethodInfo method = myObject.GetType().GetMethod(function, Type.EmptyTypes);
            if (method != null)
            {
                Dictionary<string, string> traceParamData = new Dictionary<string, string>();
                var options = new JsonSerializerOptions { WriteIndented = true };
                // With no inputs, the begin record carries {"0": "void"} as a placeholder, and the
                // out count passed is 0.
                traceParamData.Add("0", "void");
                string traceParam = JsonSerializer.Serialize(traceParamData, options);

                // unique log id
                bool newLine;
                // The site is looked up only after the method is found, so a failed lookup never
                // adds a key.
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                    Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                    Marshal.StringToHGlobalAnsi(callerFunc), 0, Marshal.StringToHGlobalAnsi(traceParam.ToString()));

                // An exception from the method, wrapped by reflection, escapes here after the
                // begin record has gone out, so no end record follows it.
                returnFuncValue = method.Invoke(myObject, new object[] { });

                var jsonData = new Dictionary<string, string>();
                // The end record carries an empty JSON object, "{}"; the return value is not
                // recorded.
                string jsonString = JsonSerializer.Serialize(jsonData);
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonString);
                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(object myObject, string function) " + function);
            }
            return returnFuncValue;
        }

        /// <summary>
        /// Same flow with inputs. Parameter types come from each argument's runtime type, so a null
        /// argument throws before any lookup, and a boxed int matches an int parameter. The begin
        /// record lists the inputs the way HScope does, with an out count of 0, and the end record
        /// is again "{}".
        /// </summary>
        public object CallMethod(object myObject, string function, params object[] args)
        {
            object returnFuncValue = false;

            Type[] types = new Type[args.Length];
            for (int paramIndex = 0; paramIndex < types.Length; paramIndex++)
                types[paramIndex] = args[paramIndex].GetType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[args.Length];
                var jsonData = new Dictionary<string, string>();
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                {
                    // Arguments are passed in the order given, so they must line up with the
                    // target's parameter order.
                    inParamData[paramIndex] = args[paramIndex];
                    jsonData.Add(paramIndex.ToString(), args[paramIndex].ToString());
                }
                var options = new JsonSerializerOptions { WriteIndented = true };
                string param = JsonSerializer.Serialize(jsonData, options);

                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                    Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                     Marshal.StringToHGlobalAnsi(callerFunc), 0, Marshal.StringToHGlobalAnsi(param.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                var jsonDataOut = new Dictionary<string, string>();
                string jsonString = JsonSerializer.Serialize(jsonDataOut);
                string jsonDatavalue = jsonString.ToString();
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonDatavalue);
                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                // With no match, the name and each argument's text are logged, to show which types
                // failed to line up.
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(object myObject, string function, params object[] args) " + function);
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                    Log.Info("CSHistoryTrace", "args : " + args[paramIndex].ToString());
            }
            return returnFuncValue;
        }

        /// <summary>
        /// Calls a method whose last parameter is by-ref (ref or out), after the inputs in args.
        /// The by-ref type comes from the runtime type of the value already in out1, so the caller
        /// must seed out1 with a value of the target type: out1 = 0 finds Foo(string, out int). The
        /// begin record sends out count 1. After the call, the by-ref slot's value replaces out1
        /// and goes into the end record under key "0".
        /// </summary>
        public object CallMethod(object myObject, string function, ref object out1, params object[] args)
        {
            object returnFuncValue = false;

            Type[] types = new Type[args.Length + 1];
            for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                types[paramIndex] = args[paramIndex].GetType();
            // out1 must not be null, because its type is read before any lookup.
            types[args.Length] = out1.GetType().MakeByRefType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[args.Length + 1];
                var jsonData = new Dictionary<string, string>();
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                {
                    inParamData[paramIndex] = args[paramIndex];
                    jsonData.Add(paramIndex.ToString(), args[paramIndex].ToString());
                }
                // The slot starts as null rather than the seed value, so a ref parameter receives
                // null (the default, for a value type) instead of out1's contents.
                inParamData[args.Length] = null;
                var options = new JsonSerializerOptions { WriteIndented = true };
                string param = JsonSerializer.Serialize(jsonData, options);

                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                                        Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                                        Marshal.StringToHGlobalAnsi(callerFunc), 1, Marshal.StringToHGlobalAnsi(param.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                // Reflection writes a by-ref parameter's final value back into the argument array,
                // and that is where the result is read from.
                out1 = inParamData[args.Length];

                var jsonDataOut = new Dictionary<string, string>();
                // If the target leaves the result null, this ToString throws after the method has
                // run and before the end record is sent.
                jsonDataOut.Add(0.ToString(), out1.ToString());
                string jsonString = JsonSerializer.Serialize(jsonDataOut, options);
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonString.ToString());

                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(out1) : " + function
                                            + " outtype : " + out1.GetType().ToString());
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                    Log.Info("CSHistoryTrace", "args : " + args[paramIndex].ToString());
            }
            return returnFuncValue;
        }

        /// <summary>
        /// Two-result form of the overload above. Inputs come first, then two by-ref parameters
        /// typed from out1 and out2 in that order. The out count is 2, and the end record keys the
        /// results "0" and "1".
        /// </summary>
        public object CallMethod(object myObject, string function, ref object out1, ref object out2, params object[] args)
        {
            object returnFuncValue = false;

            Type[] types = new Type[args.Length + 2];
            for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                types[paramIndex] = args[paramIndex].GetType();
            types[args.Length] = out1.GetType().MakeByRefType();
            types[args.Length + 1] = out2.GetType().MakeByRefType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[args.Length + 2];
                var jsonData = new Dictionary<string, string>();
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                {
                    inParamData[paramIndex] = args[paramIndex];
                    jsonData.Add(paramIndex.ToString(), args[paramIndex].ToString());
                }
                var options = new JsonSerializerOptions { WriteIndented = true };
                string param = JsonSerializer.Serialize(jsonData, options);

                inParamData[args.Length] = null;
                inParamData[args.Length + 1] = null;


                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                       Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                        Marshal.StringToHGlobalAnsi(callerFunc), 2, Marshal.StringToHGlobalAnsi(param.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                out1 = inParamData[args.Length];
                out2 = inParamData[args.Length + 1];

                var jsonDataOut = new Dictionary<string, string>();
                jsonDataOut.Add(0.ToString(), out1.ToString());
                jsonDataOut.Add(1.ToString(), out2.ToString());
                string jsonString = JsonSerializer.Serialize(jsonDataOut, options);
                string jsonDatavalue = jsonString.ToString();
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonDatavalue);

                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(out1, out2) : " + function
                                             + " outtype : " + out1.GetType().ToString() + "," + out2.GetType().ToString());
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                    Log.Info("CSHistoryTrace", "args : " + args[paramIndex].ToString());
            }
            return returnFuncValue;
        }

        /// <summary>
        /// Three-result form: the by-ref parameters come last, typed from out1, out2 and out3. The
        /// out count is 3, and the results are keyed "0" to "2".
        /// </summary>
        public object CallMethod(object myObject, string function, ref object out1, ref object out2, ref object out3, params object[] args)
        {
            object returnFuncValue = false;

            Type[] types = new Type[args.Length + 3];
            for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                types[paramIndex] = args[paramIndex].GetType();
            types[args.Length] = out1.GetType().MakeByRefType();
            types[args.Length + 1] = out2.GetType().MakeByRefType();
            types[args.Length + 2] = out3.GetType().MakeByRefType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[args.Length + 3];
                var jsonData = new Dictionary<string, string>();
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                {
                    inParamData[paramIndex] = args[paramIndex];
                    jsonData.Add(paramIndex.ToString(), args[paramIndex].ToString());
                }
                inParamData[args.Length] = null;
                inParamData[args.Length + 1] = null;
                inParamData[args.Length + 2] = null;

                var options = new JsonSerializerOptions { WriteIndented = true };
                string param = JsonSerializer.Serialize(jsonData, options);

                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                      Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                       Marshal.StringToHGlobalAnsi(callerFunc), 3, Marshal.StringToHGlobalAnsi(param.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                out1 = inParamData[args.Length];
                out2 = inParamData[args.Length + 1];
                out3 = inParamData[args.Length + 2];

                var jsonDataOut = new Dictionary<string, string>();
                jsonDataOut.Add(0.ToString(), out1.ToString());
                jsonDataOut.Add(1.ToString(), out2.ToString());
                jsonDataOut.Add(2.ToString(), out3.ToString());
                string jsonString = JsonSerializer.Serialize(jsonDataOut, options);
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonString.ToString());

                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(out1, out2, out3) : " + function
                                            + " outtype : " + out1.GetType().ToString() + "," + out2.GetType().ToString() + "," + out3.GetType().ToString());
                for (int paramIndex = 0; paramIndex < args.Length; paramIndex++)
                    Log.Info("CSHistoryTrace", "args : " + args[paramIndex].ToString());
            }
            return returnFuncValue;
        }

        /// <summary>
        /// Two-result form with no inputs: the target takes exactly two by-ref parameters, and the
        /// begin record carries {"0": "void"} with out count 2. A call with just two ref arguments
        /// binds here rather than to the params form, because C# prefers a candidate that needs no
        /// params expansion; both would find the same target.
        /// </summary>
        public object CallMethod(object myObject, string function, ref object out1, ref object out2)
        {
            object returnFuncValue = false;

            Type[] types = new Type[2];
            types[0] = out1.GetType().MakeByRefType();
            types[1] = out2.GetType().MakeByRefType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[2];
                var jsonData = new Dictionary<string, string>();
                jsonData.Add(0.ToString(), "void");
                var options = new JsonSerializerOptions { WriteIndented = true };
                string inParamStr = JsonSerializer.Serialize(jsonData, options);
                inParamData[0] = null;
                inParamData[1] = null;


                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);

                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                    Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                     Marshal.StringToHGlobalAnsi(callerFunc), 2, Marshal.StringToHGlobalAnsi(inParamStr.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                out1 = inParamData[0];
                out2 = inParamData[1];

                var jsonDataOut = new Dictionary<string, string>();
                jsonDataOut.Add(0.ToString(), out1.ToString());
                jsonDataOut.Add(1.ToString(), out2.ToString());
                string jsonString = JsonSerializer.Serialize(jsonDataOut, options);
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonString.ToString());

                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(out1, out2) : " + function
                                            + " outtype : " + out1.GetType().ToString() + "," + out2.GetType().ToString());
            }
            return returnFuncValue;
        }
        /// <summary>
        /// One-result form with no inputs: the target takes exactly one by-ref parameter typed from
        /// out1, the begin record carries {"0": "void"} and the out count is 1.
        /// </summary>
        public object CallMethod(object myObject, string function, ref object out1)
        {
            object returnFuncValue = false;

            Type[] types = new Type[1];
            types[0] = out1.GetType().MakeByRefType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[1];
                var jsonData = new Dictionary<string, string>();
                jsonData.Add(0.ToString(), "void");
                var options = new JsonSerializerOptions { WriteIndented = true };
                string inParamStr = JsonSerializer.Serialize(jsonData, options);
                inParamData[0] = null;


                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                      Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                       Marshal.StringToHGlobalAnsi(callerFunc), 1, Marshal.StringToHGlobalAnsi(inParamStr.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                out1 = inParamData[0];

                var jsonDataOut = new Dictionary<string, string>();
                jsonDataOut.Add(0.ToString(), out1.ToString());
                string jsonString = JsonSerializer.Serialize(jsonDataOut, options);
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonString.ToString());

                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(out1) : " + function
                                            + " outtype : " + out1.GetType().ToString());
            }
            return returnFuncValue;
        }

        /// <summary>
        /// Calls a method with one by-value parameter, typed from out1's runtime type, and passes
        /// out1 itself as the argument. Nothing is copied back to the caller: out1 is a plain
        /// parameter, so the assignment after Invoke changes only this method's copy. The end
        /// record shows out1 after the call, which differs from what was passed only where the
        /// target changed a mutable object in place. The begin record still reports out count 1
        /// with {"0": "void"}.
        /// </summary>
        public object CallMethodUnsafeOutType(object myObject, string function, object out1)
        {
            object returnFuncValue = false;

            Type[] types = new Type[1];
            types[0] = out1.GetType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[1];
                var inParamStrData = new Dictionary<string, string>();
                inParamStrData.Add(0.ToString(), "void");
                var options = new JsonSerializerOptions { WriteIndented = true };
                string inParamStr = JsonSerializer.Serialize(inParamStrData, options);
                inParamData[0] = out1;


                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                      Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                       Marshal.StringToHGlobalAnsi(callerFunc), 1, Marshal.StringToHGlobalAnsi(inParamStr.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                out1 = inParamData[0];

                var jsonDataOut = new Dictionary<string, string>();
                jsonDataOut.Add(0.ToString(), out1.ToString());
                string jsonString = JsonSerializer.Serialize(jsonDataOut, options);
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonString.ToString());

                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(out1) : " + function
                                            + " outtype : " + out1.GetType().ToString());
            }
            return returnFuncValue;
        }

        /// <summary>
        /// Two-parameter form of the method above: both parameters are typed from, and passed as,
        /// out1 and out2 by value, with out count 2.
        /// </summary>
        public object CallMethodUnsafeOutType(object myObject, string function, object out1, object out2)
        {
            object returnFuncValue = false;

            Type[] types = new Type[2];
            types[0] = out1.GetType();
            types[1] = out2.GetType();
            MethodInfo method = myObject.GetType().GetMethod(function, types);

            if (method != null)
            {
                object[] inParamData = new object[2];
                var inParamStrData = new Dictionary<string, string>();
                inParamStrData.Add(0.ToString(), "void");
                var options = new JsonSerializerOptions { WriteIndented = true };
                string inParamStr = JsonSerializer.Serialize(inParamStrData, options);
                inParamData[0] = out1;
                inParamData[1] = out2;

                // unique log id
                bool newLine;
                uint uniquCount = FindOrAddSite(out newLine);
                HistoryTrace_Bridge.htrace_bridge_begin(uniquCount + 1, newLine,
                       Marshal.StringToHGlobalAnsi(callerFileName), callerLineNumber,
                        Marshal.StringToHGlobalAnsi(callerFunc), 2, Marshal.StringToHGlobalAnsi(inParamStr.ToString()));

                returnFuncValue = method.Invoke(myObject, inParamData);
                out1 = inParamData[0];
                out2 = inParamData[1];

                var jsonDataOut = new Dictionary<string, string>();
                jsonDataOut.Add(0.ToString(), out1.ToString());
                jsonDataOut.Add(1.ToString(), out2.ToString());
                string jsonString = JsonSerializer.Serialize(jsonDataOut, options);
                IntPtr jsonResult = Marshal.StringToHGlobalAnsi(jsonString.ToString());

                HistoryTrace_Bridge.htrace_bridge_end(jsonResult);
            }
            else
            {
                Log.Info("CSHistoryTrace", "no matched function : CallMethod(out1, out2) : " + function
                                            + " outtype : " + out1.GetType().ToString() + out2.GetType().ToString());
            }
            return returnFuncValue;
        }

        public void CallHtraceBridgeBegin(string functionName, int cntOfOut, params object[] args)
        {
        }

        public void CallHtraceBridgeBegin(string functionName, int cntOfOut)
        {
        }

        public void CallHtraceBridgeEnd(params object[] args)
        {
        }
        public void CallHtraceBridgeEnd()
        {
        }
    }
}
