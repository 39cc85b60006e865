/*
 * Generates a static method that creates a ComponentVersionManager and an instance of the entry
 * type. It calls the entry type's method named by MethodName, passing the manager by reference,
 * and returns the manager as object. AddIFStatement puts a check at the start of a target method
 * that compares argument slot 0 with the entry point's DLL path. On a match it calls the generated
 * method, stores the result in local 0 and jumps to the target's return sequence.
 * RemoveIFStatement finds the check by the path text and removes LengthOfIfStatement instructions,
 * so insertion and removal must use the same count.
 */
using Mono.Cecil;
using Mono.Cecil.Cil;
using System;
using System.IO;
using Tizen;
using Tizen.TV.Service.CoBA.Core;

namespace ReflectionEliminatorManager
{
    class CoBAComponentILEditor : IILEditor
    {
        /// <summary>
        /// Equals the 10 instructions AddIFStatement inserts. If the inserted sequence changes and
        /// this value does not, RemoveIFStatement cuts too few or too many.
        /// </summary>
        static readonly int LengthOfIfStatement = 10;
        /// <summary>
        /// EntryPointFinder.GetLoader matches this with MethodName to choose ComponentLoader.
        /// MethodName also names the instance method called on the entry type.
        /// </summary>
        internal static readonly string TypeName = "Tizen.Tv.App.CoBA.Components.Factory";
        internal static readonly string MethodName = "GetComponents";

        public MethodDefinition CreateDirectInvokeMethod(ModuleDefinition module, EntryPoint entryPoint)
        {
            string DirectInvokeMethodName = "DirectInvoke_" + Path.GetFileNameWithoutExtension(entryPoint.dllPath);
            MethodAttributes DirectInvokeMethodAttributes = MethodAttributes.Static | MethodAttributes.Private | MethodAttributes.HideBySig;
            MethodDefinition directInvokeMethodDefinition = new MethodDefinition(DirectInvokeMethodName, DirectInvokeMethodAttributes, module.ImportReference(typeof(object)));

            Log.Error(ComData.LogTag, "CreateDirectInvokeMethod : " + directInvokeMethodDefinition.FullName);

            Type t_ComponentVersionManager = typeof(ComponentVersionManager);
            Type t_inputClass = entryPoint.type;

            // Local 0 holds the manager, local 1 the entry-type instance and local 2 the object
            // that is returned.
            VariableDefinition currentCVM = new VariableDefinition(module.ImportReference(t_ComponentVersionManager));
            directInvokeMethodDefinition.Body.Variables.Add(currentCVM);
            directInvokeMethodDefinition.Body.Variables.Add(new VariableDefinition(module.ImportReference(t_inputClass)));
            directInvokeMethodDefinition.Body.Variables.Add(new VariableDefinition(module.ImportReference(typeof(object))));

            MethodReference constructor_ComponentVersionManager = module.ImportReference(t_ComponentVersionManager.GetConstructor(Type.EmptyTypes));
            // GetConstructor(Type.EmptyTypes) finds only a public parameterless constructor, so
            // both types need one.
            MethodReference constructor_inputClass = module.ImportReference(t_inputClass.GetConstructor(Type.EmptyTypes));
            MethodReference constructor_inputMethod = module.ImportReference(t_inputClass.GetMethod(CoBAComponentILEditor.MethodName));

            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Nop));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Newobj, constructor_ComponentVersionManager));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_0));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Newobj, constructor_inputClass));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_1));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ldloc_1));
            // Loads the address of local 0 rather than its value, which matches a by-reference
            // manager parameter. The callee can fill in or replace the manager in place.
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ldloca_S, currentCVM));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Callvirt, constructor_inputMethod));
            // Discards the call's return value. This keeps the stack balanced only when the called
            // method returns a value.
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Pop));
            // The value returned is the manager in local 0 after the call, not the called method's
            // own return value.
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Ldloc_0));
            directInvokeMethodDefinition.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_2));
            Instruction loadInstruction = Instruction.Create(OpCodes.Ldloc_2);
            // This branch goes to the very next instruction, so flow does not change and the value
            // in local 2 is returned.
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

            Instruction firstOperatInstruction = targetMethod.Body.Instructions[1];
            // Instruction 1 is where the original body resumes when the path differs. The
            // second-to-last instruction is the jump target on a match and is expected to load
            // local 0 right before the last ret.
            Instruction endFunctionInstruction = targetMethod.Body.Instructions[targetMethod.Body.Instructions.Count-2];

            VariableDefinition equalResultVariable = new VariableDefinition(module.ImportReference(typeof(bool)));
            targetMethod.Body.Variables.Add(equalResultVariable);

            MethodReference equalMethodReference = module.ImportReference(typeof(string).GetMethod("op_Equality", new Type[] { typeof(string), typeof(string) }));

            // Argument slot 0 is compared here, where BpiILEditor uses slot 1, so the path must
            // arrive as the target method's first IL argument.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldarg_0));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldstr, entryPoint.dllPath));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, equalMethodReference));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Stloc_S, equalResultVariable));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Ldloc_S, equalResultVariable));
            // On false, the original body runs from its captured second instruction. The only
            // other change is the added bool local.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Brfalse_S, firstOperatInstruction));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Nop));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Call, injectMethod));
            // Stores the generated method's result into local 0, the slot the end instruction is
            // expected to return.
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Stloc_0));
            targetMethod.Body.Instructions.Insert(index++, Instruction.Create(OpCodes.Br, endFunctionInstruction));
        }

        /// <summary>
        /// Deletes from one instruction before the first occurrence of assemblyName; an absent name
        /// gives index -1 and an exception, and removing twice cuts into original code.
        /// </summary>
        public void RemoveIFStatement(ModuleDefinition module, MethodDefinition targetMethod, string assemblyName)
        {
            int startIndex = -1;

            for (int i = 0; i < targetMethod.Body.Instructions.Count; i++)
            {
                // Instruction.ToString includes the operand, so the ldstr holding the path
                // matches. i - 1 steps back to the ldarg before it.
                if (startIndex < 0 && targetMethod.Body.Instructions[i].ToString().Contains(assemblyName))
                    startIndex = i - 1;
            }
            for (int i = 0; i < LengthOfIfStatement; i++)
            {
                // Removing at the same index ten times deletes ten consecutive instructions,
                // because each removal shifts the later ones down.
                targetMethod.Body.Instructions.RemoveAt(startIndex);
            }

            Console.WriteLine();
        }
    }
}
