/*
 * Two converter subclasses that fix the two boolean constructor arguments of
 * SELDAVIKCollectionConverter<T>: one passes (true, false) and the other passes (true, true).
 */
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    [ComVisible(false)]
    public class SELDAVIKCollectionWithNameConverter<T> : SELDAVIKCollectionConverter<T>
    {
        public SELDAVIKCollectionWithNameConverter()
            : base(true, false)
        {
        }
    }

    [ComVisible(false)]
    public class SELDAVIKCollectionWithNameValueConverter<T> : SELDAVIKCollectionConverter<T>
    {
        public SELDAVIKCollectionWithNameValueConverter()
            : base(true, true)
        {
        }
    }
}
