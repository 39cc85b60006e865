/*
 * Generates a general direct-call path for an entry method. CreateDirectInvokeMethod emits a
 * static method that takes object[], creates the entry type and pulls each argument out of the
 * array. It casts or unboxes each one to its declared parameter type, then calls the entry method.
 * AddIFStatement puts a check on the target method's first four arguments at its start: DLL path,
 * type full name, method name and argument count. When all four hold, it passes the array to the
 * generated method and jumps to the return sequence. RemoveIFStatement finds that 27-instruction
 * block by the path string and deletes it.
 */
using Mono.Cecil;
using Mono.Cecil.Cil;
using System;
using System.IO;
using System.Reflection;
using Tizen;
using MethodAttributes = Mono.Cecil.MethodAttributes;

namespace ReflectionEliminatorManager
{
    class DefaultILEditor : IILEditor
    {
        /// <summary>
        /// Counts the instructions AddIFStatement inserts: 12 for the three string comparisons, 5
        /// for the length check and 10 for the join, branch and call, 27 in all.
        /// </summary>
        static readonly int LengthOfIfStatement = 27;

        public MethodDefinition CreateDirectInvokeMethod(ModuleDefinition module, EntryPoint entryPoint)
        {
            string DirectInvokeMethodName = "DirectInvoke_" + Path.GetFileNameWithoutExtension(entryPoint.dllPath);
            MethodAttributes DirectInvokeMethodAttributes = MethodAttributes.Static | MethodAttributes.Private | MethodAttributes.HideBySig;
            MethodDefinition directInvokeMethodDefinition = new MethodDefinition(DirectInvokeMethodName, DirectInvokeMethodAttributes, module.ImportReference(typeof(object)));

            Log.Error(ComData.LogTag, "CreateDirectInvokeMethod ; " + directInvokeMethodDefinition.FullName);

            // This single object[] parameter is argument 0 of the static method and carries the
            // caller's arguments.
            TypeReference paramType = module.ImportReference(typeof(object[]));
            ParameterDefinition param = new ParameterDefinition(paramType);
            directInvokeMethodDefinition.Parameters.Add(param);

            Type t_inputClass = entryPoint.type;

            // Local 0 holds the new entry-type instance and local 1 holds the call's result.
            directInvokeMethodDefinition.Body.Variables.Add(new VariableDefinition(module.ImportReference(t_inputClass)));
            directInvokeMethodDefinition.Body.Variables.Add(new VariableDefinition(module.ImportReference(typeof(object))));

            MethodReference constructor_inputClass = module.ImportReference(t_inputClass.GetConstructor(Type.EmptyTypes));
            // The lookup uses the name alone, so the entry type must have exactly one public
            // method with that name; otherwise GetMethod throws AmbiguousMatchException.
            MethodReference constructor_inputMethod = module.ImportReference(t_inputClass.GetMethod(entryPoint.methodInfo.Name));

            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Nop));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Newobj, constructor_inputClass));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_0));
            // The instance stays on the stack as the receiver for the callvirt emitted after the
            // arguments.
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ldloc_0));

            int i = 0;
            // Parameter i is read from array element i, in declaration order. For parameters (int,
            // string) and arguments {5, "a"}, element 0 is unboxed to int32. Element 1 goes
            // through unbox.any string, which acts as a cast for a reference type.
            foreach (ParameterInfo parameterInfo in entryPoint.methodInfo.GetParameters())
            {
                directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ldarg_0));
                directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ldc_I4, i++));
                directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ldelem_Ref));

                // Object parameters need no conversion, because ldelem.ref already gives an object
                // reference.
                if (parameterInfo.ParameterType != typeof(object))
                {
                    TypeReference typeReference = module.ImportReference(parameterInfo.ParameterType);
                    directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Unbox_Any, typeReference));
                }
            }

            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Callvirt, constructor_inputMethod));
            // The result is kept in local 1 and returned through the stloc/br/ldloc/ret pattern,
            // where the br.s targets the next instruction.
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_1));
            Instruction loadInstruction = Instruction.Create(OpCodes.Ldloc_1);
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Br_S, loadInstruction));
            directInvokeMethodDefinition.Body.Instructions.Add(loadInstruction);
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ret));

            return directInvokeMethodDefinition;
        }

        public void AddIFStatement(ModuleDefinition module, MethodDefinition targetMethod, EntryPoint entryPoint, MethodDefinition injectMethod)
        {
            targetMethod.Body.MaxStackSize = 50;
            Console.WriteLine();
            int index = 1;

            // Both are captured before insertion. The original instruction 1 is where a failed
            // check resumes. The second-to-last instruction is where a match jumps, and it is
            // expected to load local 0 for the final ret.
            Instruction firstOperatInstruction = targetMethod.Body.Instructions[1];
            Instruction endFunctionInstruction = targetMethod.Body.Instructions[targetMethod.Body.Instructions.Count - 2];

            VariableDefinition equalResultVariable = new VariableDefinition(module.ImportReference(typeof(bool)));
            targetMethod.Body.Variables.Add(equalResultVariable);

            MethodReference equalMethodReference = module.ImportReference(typeof(string).GetMethod("op_Equality", new Type[] { typeof(string), typeof(string) }));
            // NopInstruction is an ldc.i4.0 that serves as the shared false target. All three
            // failed string comparisons jump here, and it pushes 0 so the join below always
            // receives one int32.
            Instruction NopInstruction = Instruction.Create(OpCodes.Ldc_I4_0);

            // Each comparison calls string ==, which leaves a bool for brfalse.s to consume, so
            // the stack is empty when the next argument loads.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_0));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldstr, entryPoint.dllPath));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, equalMethodReference));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Brfalse_S, NopInstruction));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_1));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldstr, entryPoint.type.FullName));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, equalMethodReference));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Brfalse_S, NopInstruction));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_2));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldstr, entryPoint.methodInfo.Name));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, equalMethodReference));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Brfalse_S, NopInstruction));

            // Reached only when all three names matched. ldlen on argument 3 gives the array
            // length as a native unsigned int, and conv.i4 makes it int32. ceq then pushes 1 only
            // if that equals the entry method's parameter count, for example a 2-element array
            // against two parameters.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_3));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldlen));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Conv_I4));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldc_I4, entryPoint.methodInfo.GetParameters().Length));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ceq));

            Instruction storeInstruction = Instruction.Create(OpCodes.Stloc_S, equalResultVariable);
            // Jumps over the false push, so both paths meet at the store with exactly one int32 on
            // the stack. The stored value is 1 only when path, type name, method name and count
            // all matched.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Br_S, storeInstruction));
            targetMethod.Body.Instructions.Insert(index++, NopInstruction);
            targetMethod.Body.Instructions.Insert(index++, storeInstruction);
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldloc_S, equalResultVariable));
            // On false, control returns to the unchanged original body.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Brfalse_S, firstOperatInstruction));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Nop));
            // Passes the caller's object[] straight through as the generated method's only
            // parameter.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_3));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, injectMethod));
            // The generated result replaces local 0, the slot the jump target is expected to
            // return.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Stloc_0));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Br, endFunctionInstruction));
        }

        /// <summary>
        /// Removes the 27 instructions that start one before the first instruction whose text
        /// contains assemblyName, which is the path ldstr sitting just after the first "Ldarg_0".
        /// </summary>
        public void RemoveIFStatement(ModuleDefinition module, MethodDefinition targetMethod, string assemblyName)
        {
            int startIndex = -1;

            for (int i = 0; i < targetMethod.Body.Instructions.Count; i++)
            {
                if (startIndex < 0 && targetMethod.Body.Instructions[i].ToString().Contains(assemblyName))
                    startIndex = i - 1;
            }
            for (int i = 0; i < LengthOfIfStatement; i++)
            {
                // Every RemoveAt shifts the later instructions down by one, so 27 removals at
                // startIndex take out the whole block, from the ldarg.0 through the final br.
                targetMethod.Body.Instructions.RemoveAt(startIndex);
            }

            Console.WriteLine();
        }
    }
}
