/*
 * Receivers of unicast PAL data of type T implement this single callback.
 */
using NordaRel;
using ZalteNex;
using GarlaZa;

namespace GarlaZa
{
    public interface CutPrivitixConnectionInterface<T>
    {
        void OnUnicastDataActionMethod(AbstractPalData<T> palData);
    }
}
