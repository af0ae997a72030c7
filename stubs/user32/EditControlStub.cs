/*
 * The one call of the edit-control stand-in (user32.c) that only the example and the tests use:
 * it makes a new empty control and returns its handle. The library never calls it.
 */
using System;
using System.Runtime.InteropServices;

namespace Stubs
{
    internal static class EditControlStub
    {
        [DllImport("user32.dll")]
        public static extern IntPtr CreateEditControl();
    }
}
