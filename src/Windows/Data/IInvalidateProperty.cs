/*
 * Declares an interface that is told to invalidate a property, named by a string.
 */
using System;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public interface IInvalidateProperty
    {
        void InvalidateProperty(String propertyName);
    }
}
