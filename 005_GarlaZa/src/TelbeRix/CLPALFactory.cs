/*
 * Builds a PAL product object for a PALOBJECTS value, setting its length and field names, and for
 * the FL models also Object and the first field. CheckRegistration tests whether an address has
 * the expected ENUM_ILK type. Those checks use three shared template products made once when the
 * class loads, not the instances GenerateNewProduct returns.
 */
using NordaRel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelbeRix
{
    using ZalteNex;
    public static class CLPALFactory
    {
        /// <summary>
        /// CheckRegistration is the only user of these templates; they get a length but no field
        /// names.
        /// </summary>
        private static FLGCProduct flgc = new FLGCProduct() { AbstractPALLength = 131 };
        private static FL300Product fl300 = new FL300Product() { AbstractPALLength = 75 };
        private static GHMIProduct ghmi = new GHMIProduct() { AbstractPALLength = 70 };
        public static List<PALOBJECTS> GetPalObjects()
        {
            // Enum.GetValues returns every member ordered by underlying value, so the list also
            // includes values that GenerateNewProduct cannot build.
            return (from PALOBJECTS o in Enum.GetValues(typeof(PALOBJECTS))
                    select o).ToList();
        }

        public static AbstractPALProduct GenerateNewProduct(PALOBJECTS ObjectId)
        {
            // AG3MOT throws, and any value without a case returns null, so callers must handle
            // both.
            switch (ObjectId)
            {
                case PALOBJECTS.AG3MOT:
                    throw new NotImplementedException("AG3MOT");
                case PALOBJECTS.FLGC:
                    var flgcProduct = new FLGCProduct { AbstractPALLength = 131 };
                    flgcProduct.EnumNames.AddRange(Enum.GetNames(typeof(FLGCEnum)));
                    return flgcProduct;
                case PALOBJECTS.APC:
                    // APC reuses the FLGC length of 131 and the FLGCEnum names in its own product
                    // class.
                    var apcProduct = new APCProduct() { AbstractPALLength = 131 };
                    apcProduct.EnumNames.AddRange(Enum.GetNames(typeof(FLGCEnum)));
                    return apcProduct;
                case PALOBJECTS.FL170:
                    // FL170, FL300 and FL450 share FL300Product with length 75. They differ only
                    // in Object, which is set to the enum value as a byte, and in the value
                    // written to field 0 (6, 2 or 7).
                    var fl170Product = new FL300Product { Object = (byte)ObjectId };
                    fl170Product.AbstractPALLength = 75;
                    fl170Product.UpdateField(0, (byte)6);
                    fl170Product.EnumNames.AddRange(Enum.GetNames(typeof(FL3HDEnum)));
                    return fl170Product;
                case PALOBJECTS.FL300:
                    var fl300Product = new FL300Product { Object = (byte)ObjectId };
                    fl300Product.AbstractPALLength = 75;
                    fl300Product.UpdateField(0, (byte)2);
                    fl300Product.EnumNames.AddRange(Enum.GetNames(typeof(FL3HDEnum)));
                    return fl300Product;
                case PALOBJECTS.FL450:
                    var fl450Product = new FL300Product { Object = (byte)ObjectId };
                    fl450Product.AbstractPALLength = 75;
                    fl450Product.UpdateField(0, (byte)7);
                    fl450Product.EnumNames.AddRange(Enum.GetNames(typeof(FL3HDEnum)));
                    return fl450Product;
                case PALOBJECTS.GHMI:
                    var ghmiProduct = new GHMIProduct() { AbstractPALLength = 70 };
                    ghmiProduct.EnumNames.AddRange(Enum.GetNames(typeof(GHMIEnum)));
                    return ghmiProduct;
                case PALOBJECTS.KITM:
                    var kitm = new KITMProduct { AbstractPALLength = 76 };
                    kitm.EnumNames.AddRange(Enum.GetNames(typeof(KITMEnum)));
                    return kitm;
                default:
                    break;
            }
            return null;
        }
        public static void CheckRegistration(PALOBJECTS ObjectId, ushort address, ENUM_ILK type)
        {
            bool err = false;
            // Only FLGC, the three FL models and GHMI can be checked, and all FL models use the
            // FL300 template. Any other value, APC and KITM included, throws.
            switch (ObjectId)
            {
                case PALOBJECTS.FLGC:
                    if(flgc.GetILK(address) != type)
                    {
                        err = true;
                    }
                    break;
                case PALOBJECTS.FL300:
                case PALOBJECTS.FL170:
                case PALOBJECTS.FL450:
                    if (fl300.GetILK(address) != type)
                    {
                        err = true;
                    }
                    break;
                case PALOBJECTS.GHMI:
                    if (ghmi.GetILK(address) != type)
                    {
                        err = true;
                    }
                    break;
                default:
                    throw new Exception($"CheckRegistration PALOBJECTS object not found, {ObjectId}");
            }
            // A mismatch throws with the object, address and expected type, for example "Invalid
            // Registration, FLGC.12 != " followed by the type name.
            if (err)
            {
                throw new Exception($"Invalid Registration, {ObjectId}.{address} != {type}");
            }
        }

        public static AbstractPALProduct RecyclePALProduct(PALOBJECTS ObjectId, AbstractPALProduct material)
        {
            return material;

        }
    }
}
