/*
 * Defines a product type whose constructor registers a fixed schema of 50 typed fields, each
 * paired with a default value. Each field gets a CLPALField entry in FieldLut that records its
 * type tag and an index into the matching per-type store: bytes, uints, ushorts, ulongs or sbytes.
 * The value itself goes into that store through the matching Add*Field call. FieldLut keeps the
 * overall field order, while each store numbers only its own type, so a field's position in
 * FieldLut and its Index differ.
 */
using System;
using NordaRel;

namespace TelbeRix
{
    public class APCProduct : FLGCProduct
    {
        /// <summary>
        /// This byte is copied into Object when an instance is constructed, so changing it later
        /// only affects instances built afterwards.
        /// </summary>
        public static byte ObjectId = 8;
        public APCProduct() : base() {
            access=StaticAccess;
            Object = ObjectId;
            // Index is read before the Add call on the next line, so it equals that store's size
            // at that moment. This first byte field gets Index 0 and the next byte field gets 1.
            // Its default 8 is a literal that happens to match ObjectId but is not linked to it.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(8);
            // First uint field, Index 0 in uints. Its default and the leading 8 are the only
            // non-zero defaults; every later field starts at 0.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
            AddUIntField(18153740);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // ulongs are counted apart from bytes, so this fourth field gets Index 0 and the next
            // ulong gets 1.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
            AddULongField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
            AddULongField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // Second uint, Index 1, because only one uint was registered before it.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
            AddUIntField(0);
            // The only ushort field, so it has Index 0 in ushorts.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU16_FRAME, Index = ushorts.Count});
            AddUShortField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // These four ulongs take indices 2 through 5, continuing after the two registered near
            // the top.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
            AddULongField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
            AddULongField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
            AddULongField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
            AddULongField(0);
            // Byte numbering resumes where it stopped, so these three byte fields take indices 14,
            // 15 and 16.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // Four signed bytes go into a separate sbytes store with indices 0 to 3. Their
            // CL_TS8_FRAME tag is what separates them from the CL_TU8_FRAME entries.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TS8_FRAME, Index = sbytes.Count });
            AddSByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // The third and fourth uints, with indices 2 and 3, are each followed by a byte field,
            // which take byte indices 18 and 19.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
            AddUIntField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU32_FRAME, Index = uints.Count});
            AddUIntField(0);
            // The fourteen byte fields from here on take indices 19 through 32.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
            // Last ulong, Index 6, making seven ulong fields in all.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU64_FRAME, Index = ulongs.Count});
            AddULongField(0);
            // Final field, the 34th byte, with Index 33. Any field appended after it must read the
            // store's Count before calling its Add method, as every entry here does. Reading Count
            // after the Add method grows the store would give an Index one too high.
            FieldLut.Add(new CLPALField(){Type=ZalteNex.ENUM_ILK.CL_TU8_FRAME, Index = bytes.Count });
            AddByteField(0);
        }
    }
}
