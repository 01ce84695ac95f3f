/*
 * Declares a sealed preview control over ControlWrapper with setup, entity display, erase and
 * clear operations. The three-argument ShowEntity forwards to the four-argument overload with
 * added set to true, so both overloads share one implementation.
 */
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public sealed class PreviewControl : ControlWrapper
    {
        public PreviewControl()
        { }

        public void Init()
        {
        }

        public void ShowEntity(double fieldWidth, double fieldHeight,
            EvnoTec.ZaldeLix.DatabaseServices.Entity entity, bool added)
        {
        }

        public void ShowEntity(double fieldWidth, double fieldHeight,
            EvnoTec.ZaldeLix.DatabaseServices.Entity entity)
        {
            // Callers of this overload always get the added = true path of the full overload.
            ShowEntity(fieldWidth, fieldHeight, entity, true);
        }

        public void ErasePreview()
        {
        }

        public void ClearAll()
        {
        }
    }
}
