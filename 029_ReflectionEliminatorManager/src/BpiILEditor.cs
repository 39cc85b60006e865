/*
 * Generates and splices IL so a target method can call an entry type directly.
 * CreateDirectInvokeMethod builds a parameterless static method that calls the entry type's static
 * method named by MethodName and returns the result as object. AddIFStatement puts a check at the
 * start of a target method: it compares one argument with the entry point's DLL path and, on a
 * match, calls the generated method and jumps to the return sequence. RemoveIFStatement finds that
 * block by the path string and deletes LengthOfIfStatement instructions, so that constant must
 * match the inserted count.
 */
using Mono.Cecil;
using Mono.Cecil.Cil;
using System;
using System.IO;
using Tizen;

namespace ReflectionEliminatorManager
{
    class BpiILEditor : IILEditor
    {
        /// <summary>
        /// Must equal the number of instructions AddIFStatement inserts. They are ldarg, ldstr,
        /// call, stloc, ldloc, brfalse, nop, call, stloc and br, which makes 10, and
        /// RemoveIFStatement deletes exactly this many.
        /// </summary>
        static readonly int LengthOfIfStatement = 10;
        /// <summary>
        /// EntryPointFinder.GetLoader matches this with MethodName to choose BPILoader. MethodName
        /// also names the static method the generated code calls.
        /// </summary>
        internal static readonly string TypeName = "Tizen.Tv.App.CoBA.ViewDB.ImplDB";
        internal static readonly string MethodName = "Alloc";

        public MethodDefinition CreateDirectInvokeMethod(ModuleDefinition module, EntryPoint entryPoint)
        {
            // For a dllPath of /opt/app/Foo.dll the name becomes DirectInvoke_Foo.
            string DirectInvokeMethodName = "DirectInvoke_" + Path.GetFileNameWithoutExtension(entryPoint.dllPath);
            MethodAttributes DirectInvokeMethodAttributes = MethodAttributes.Static | MethodAttributes.Private | MethodAttributes.HideBySig;
            MethodDefinition directInvokeMethodDefinition = new MethodDefinition(DirectInvokeMethodName, DirectInvokeMethodAttributes, module.ImportReference(typeof(object)));

            Log.Error(ComData.LogTag, "CreateDirectInvokeMethod : " + directInvokeMethodDefinition.FullName);

            // Local 0 holds the call's result between the store and the load.
            directInvokeMethodDefinition.Body.Variables.Add(new VariableDefinition(module.ImportReference(typeof(object))));

            Type t_inputClass = entryPoint.type;

            MethodReference constructor_inputClass = module.ImportReference(t_inputClass.GetMethod(MethodName));

            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Nop));
            // The call has no receiver and no arguments, so the method named by MethodName must be
            // static and parameterless on the entry type.
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Call, constructor_inputClass));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_0));
            Instruction loadInstruction = Instruction.Create(OpCodes.Ldloc_0);
            // The br.s jumps to the very next instruction, so flow does not change. The
            // stloc/br/ldloc/ret shape leaves the result on the stack at ret.
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Br_S, loadInstruction));
            directInvokeMethodDefinition.Body.Instructions.Add(loadInstruction);
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ret));

            // The method is returned without being added to any type here.
            return directInvokeMethodDefinition;
        }

        public void AddIFStatement(ModuleDefinition module, MethodDefinition targetMethod, EntryPoint entryPoint, MethodDefinition injectMethod)
        {
            // Sets the declared stack limit to a fixed 50, well above the two values the inserted
            // check keeps on the stack at once.
            targetMethod.Body.MaxStackSize = 50;

            Console.WriteLine();
            int index = 1;

            // Both are captured before insertion. Instruction 1 is where the original body resumes
            // when the path differs. The second-to-last instruction is the jump target on a match,
            // which assumes it loads local 0 just before the final ret.
            Instruction firstOperatInstruction = targetMethod.Body.Instructions[1];
            Instruction endFunctionInstruction = targetMethod.Body.Instructions[targetMethod.Body.Instructions.Count - 2];

            VariableDefinition equalResultVariable = new VariableDefinition(module.ImportReference(typeof(bool)));
            targetMethod.Body.Variables.Add(equalResultVariable);

            MethodReference equalMethodReference = module.ImportReference(typeof(string).GetMethod("op_Equality", new Type[] { typeof(string), typeof(string) }));

            // Insertion starts at index 1, after the original first instruction. Argument slot 1
            // is compared with the DLL path using string ==, so a null argument gives false.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_1));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldstr, entryPoint.dllPath));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, equalMethodReference));
            // The comparison result passes through the added bool local and is reloaded for the
            // branch.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Stloc_S, equalResultVariable));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldloc_S, equalResultVariable));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Brfalse_S, firstOperatInstruction));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Nop));
            // On a match, the generated method's object result overwrites local 0, and control
            // jumps to the captured end instruction.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, injectMethod));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Stloc_0));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Br, endFunctionInstruction));
        }

        /// <summary>
        /// Finds the first instruction whose text contains assemblyName, normally the injected
        /// ldstr, and deletes the 10 instructions starting one before it. If nothing matches,
        /// startIndex stays -1 and RemoveAt throws.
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
                // Each RemoveAt shifts the later instructions down, so removing at one index again
                // and again deletes a contiguous run. With startIndex 1, the former positions 1 to
                // 10 are removed.
                targetMethod.Body.Instructions.RemoveAt(startIndex);
            }

            Console.WriteLine();
        }
    }
}
