/*
 * Common entry point that each source-change path implements; SourceChangeContext picks one
 * implementation and calls it once.
 */
using System;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    abstract class SourceChangeStrategy
    {
        public abstract void ChangeSource(SourceInfo sourceInfo, Tuple<string, string> resourceInfo, string prefixtitle);
    }
}
