// Part of the engine stand-in: releases engine objects. A real COM object goes to the runtime's
// Marshal; a stand-in object is a plain managed one and has nothing to release.
namespace NetOpenX
{
    public static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            return System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
        }
    }
}
