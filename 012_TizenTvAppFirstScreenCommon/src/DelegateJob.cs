/*
 * Delegate type for a job that takes one untyped object argument.
 */
using System;

namespace Tizen.Tv.App.FirstScreen.Common
{
    public delegate void DelegateJob(Object obj);
}
