/*
 * Generates and wires up direct calls for view-plugin loaders. CreateDirectInvokeMethod builds a
 * static method that constructs the plugin class, calls its GetViewPlugin with a
 * ViewPluginVersionManager local passed by address, and returns that local. AddIFStatement inserts
 * a ten-instruction block near the top of the loader's invoke method. When the first argument
 * equals the entry point's dllPath, that block calls the generated method and jumps near the end.
 * RemoveIFStatement later finds the block through its path string and cuts the same ten
 * instructions.
 */
using System;
using System.IO;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Tizen.TV.Service.ViewPlugin;

namespace ReflectionEliminatorManager
{
    class ViewPluginILEditor : IILEditor
    {
        internal static readonly string TypeName = "Tizen.TV.Service.ViewPlugin.Factory";
        /// <summary>
        /// Name of the plugin method that the generated code calls on the entry point's type.
        /// </summary>
        internal static readonly string MethodName = "GetViewPlugin";
        /// <summary>
        /// Number of instructions AddIFStatement inserts; RemoveIFStatement deletes exactly this
        /// many, so the two must change together.
        /// </summary>
        private static readonly int LengthOfIfStatement = 10;
        public MethodDefinition CreateDirectInvokeMethod(ModuleDefinition module, EntryPoint entryPoint)
        {
            /* Make Method Structure */
            var methodName = "DirectInvoke_" + Path.GetFileNameWithoutExtension(entryPoint.dllPath);
            // For a dllPath ending in "Foo.Bar.dll" the name is "DirectInvoke_Foo.Bar"; the method
            // takes no parameters and returns object.
            var methodAttributes = MethodAttributes.Private | MethodAttributes.Static | MethodAttributes.HideBySig;
            MethodDefinition directInvokeMethod = new MethodDefinition(methodName, methodAttributes, module.ImportReference(typeof(object)));
            Tizen.Log.Error(ComData.LogTag, "CreateDirectInvokeMethod : " + directInvokeMethod.FullName);

            /* Make Method Body - IL Code */
            Type factoryType = typeof(ViewPluginVersionManager);
            Type targetType = entryPoint.type;

            // Locals by index: 0 holds the ViewPluginVersionManager, 1 the plugin instance and 2
            // the returned value; the Stloc_/Ldloc_ opcodes below rely on this order.
            var plugin = new VariableDefinition(module.ImportReference(factoryType));
            directInvokeMethod.Body.Variables.Add(plugin);    /* plugin */
            directInvokeMethod.Body.Variables.Add(new VariableDefinition(module.ImportReference(targetType)));         /* target*/
            directInvokeMethod.Body.Variables.Add(new VariableDefinition(module.ImportReference(typeof(object))));      /* Retrun Value */

            // Both types need a public parameterless constructor, and the target type needs a
            // public method named GetViewPlugin; an overloaded GetViewPlugin makes GetMethod throw
            // AmbiguousMatchException.
            var factoryTypeConstructor = module.ImportReference(factoryType.GetConstructor(Type.EmptyTypes));
            var targetTypeConstructor = module.ImportReference(targetType.GetConstructor(Type.EmptyTypes));
            var targetMethod = module.ImportReference(targetType.GetMethod(MethodName));

            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Nop));
            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Newobj, factoryTypeConstructor));
            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_0));

            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Newobj, targetTypeConstructor));
            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_1));

            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Ldloc_1));
            // The manager is passed by address, so GetViewPlugin can write into local 0; its own
            // return value is popped, and local 0 is what gets returned.
            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Ldloca_S, plugin));

            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Callvirt, targetMethod));

            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Pop));

            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Ldloc_0));
            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Stloc_2));  /* object(string) -> temp variable => 'V_2' */

            // The Br_S jumps to the very next instruction, the load of local 2 just before Ret.
            var br_S = Instruction.Create(OpCodes.Ldloc_2);
            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Br_S, br_S));   /* BR.S (Program to Return) */
            directInvokeMethod.Body.Instructions.Add(br_S);

            /* RETURN - Default */
            directInvokeMethod.Body.Instructions.Add(Instruction.Create(OpCodes.Ret));

            return directInvokeMethod;
        }

        public void AddIFStatement(ModuleDefinition module, MethodDefinition targetMethod, EntryPoint entryPoint, MethodDefinition injectMethod)
        {
            targetMethod.Body.MaxStackSize = 50;
            System.Console.WriteLine();
            /* Adding LDARG_0  */
            int insertIdx = 1;  

            // Branch targets are captured before inserting: branchPos is the original second
            // instruction, where the false path resumes, and branchPosForTrue is the original
            // second-to-last one, where the true path lands. With six original instructions [nop,
            // a, b, c, ld, ret], the block takes indices 1-10, a moves to 11 and ld to 14.
            var branchPos      = targetMethod.Body.Instructions[1];
            var branchPosForTrue = targetMethod.Body.Instructions[targetMethod.Body.Instructions.Count - 2];

            // A new bool local holds the comparison result; Stloc_S and Ldloc_S refer to it by the
            // definition rather than by a fixed index.
            var newVariable = new VariableDefinition(module.ImportReference(typeof(bool)));
            targetMethod.Body.Variables.Add(newVariable);

            MethodReference eqMethod = module.ImportReference(typeof(string).GetMethod("op_Equality", new[] {typeof(string), typeof(string) }));

            // Compares argument 0 with the entry point's dllPath using string ==; when false,
            // Brfalse_S skips to branchPos and the original code runs.
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Ldarg_0));
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Ldstr, entryPoint.dllPath));
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Call, eqMethod));
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Stloc_S, newVariable));
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Ldloc_S, newVariable));

            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Brfalse_S, branchPos));
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Nop));
            // When true, the direct-invoke result is stored in local 0 and the jump below skips
            // the original body.
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Call, injectMethod));
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Stloc_0));

            // A long Br is used, whose offset is not limited to the -128..127 bytes of a short
            // branch, because the jump spans the whole original body.
            targetMethod.Body.Instructions.Insert(insertIdx++, Instruction.Create(OpCodes.Br, branchPosForTrue));
        }

        /// <summary>
        /// Removes the ten-instruction block added by AddIFStatement; the first instruction whose
        /// text contains assemblyName is taken as the Ldstr, so the block starts one before it.
        /// </summary>
        public void RemoveIFStatement(ModuleDefinition module, MethodDefinition targetMethod, string assemblyName)
        {

            int startPropertyPostiion = -1;
            for (int i = 0; i < targetMethod.Body.Instructions.Count; i++)
            {
                // Instruction.ToString includes the operand, so the Ldstr of the full dllPath
                // matches when that path contains the assembly name.
                if (targetMethod.Body.Instructions[i].ToString().Contains(assemblyName))
                {
                    startPropertyPostiion = i - 1;
                    break;
                }
            }
            
            /* RemoveRange(posistion of start of IF statement property, length of IF statement propert) */
            for (int i = 0; i < LengthOfIfStatement; i++)
            {
                targetMethod.Body.Instructions.RemoveAt(startPropertyPostiion);
            }
            System.Console.WriteLine();
        }
    }
}
