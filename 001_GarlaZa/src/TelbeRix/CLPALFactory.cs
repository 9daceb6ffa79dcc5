/*
 * Builds PAL product objects for PALOBJECTS values, setting each one's length and the names of its
 * field enum. It also checks that an address has the expected ILK type by looking it up on a
 * shared reference instance per product. GenerateNewProduct returns a fresh object on every call,
 * while CheckRegistration only reads the three static instances.
 */
namespace TelbeRix
{
    using NordaRel;
    using ZalteNex;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class CLPALFactory
    {
        /// <summary>
        /// These reference instances are used only by CheckRegistration; FL170 and FL450 are
        /// checked against the FL300 one.
        /// </summary>
        private static FLGCProduct flgc = new FLGCProduct() { AbstractPALLength=131 };
        private static FL300Product fl300 = new FL300Product() { AbstractPALLength = 75 };
        private static GHMIProduct ghmi = new GHMIProduct() { AbstractPALLength = 70 };

        /// <summary>
        /// Enum.GetValues returns the values sorted by their underlying numbers, not in declaration
        /// order.
        /// </summary>
        public static List<PALOBJECTS> GetPalObjects()
        {
            return Enum.GetValues(typeof(PALOBJECTS)).Cast<PALOBJECTS>().ToList();
        }

        /// <summary>
        /// Unlisted values return null and AG3MOT throws, so callers must handle both outcomes.
        /// </summary>
        public static AbstractPALProduct GenerateNewProduct(PALOBJECTS ObjectId)
        {
            switch (ObjectId)
            {
                case PALOBJECTS.AG3MOT:
                    throw new NotImplementedException("AG3MOT");
                case PALOBJECTS.FLGC:
                    FLGCProduct flgcP= new FLGCProduct() { AbstractPALLength=131 };
                    flgcP.EnumNames.AddRange(Enum.GetNames(typeof(FLGCEnum)));
                    return flgcP;
                // APC reuses the FLGC length of 131 and the FLGCEnum names.
                case PALOBJECTS.APC:
                    APCProduct apc = new APCProduct() { AbstractPALLength = 131 };
                    apc.EnumNames.AddRange(Enum.GetNames(typeof(FLGCEnum)));
                    return apc;
                // FL170, FL300 and FL450 all use FL300Product with length 75 and the FL3HDEnum
                // names. They differ only in Object, set from the enum value, and in the value
                // written with UpdateField(0, …): 6, 2 and 7 respectively.
                case PALOBJECTS.FL170:
                    FL300Product fl170p = new FL300Product() { Object=(byte)ObjectId };
                    fl170p.UpdateField(0, 6);
                    fl170p.AbstractPALLength=75;
                    fl170p.EnumNames.AddRange(Enum.GetNames(typeof(FL3HDEnum)));
                    return fl170p;
                case PALOBJECTS.FL300:
                    FL300Product fl300P = new FL300Product() { Object = (byte)ObjectId };
                    fl300P.UpdateField(0, 2);
                    fl300P.AbstractPALLength = 75;
                    fl300P.EnumNames.AddRange(Enum.GetNames(typeof(FL3HDEnum)));
                    return fl300P;
                case PALOBJECTS.FL450:
                    FL300Product fl450p = new FL300Product() { Object = (byte)ObjectId };
                    fl450p.UpdateField(0, 7);
                    fl450p.AbstractPALLength = 75;
                    fl450p.EnumNames.AddRange(Enum.GetNames(typeof(FL3HDEnum)));
                    return fl450p;
                case PALOBJECTS.GHMI:
                    GHMIProduct ghmiP= new GHMIProduct() { AbstractPALLength = 70 };
                    ghmiP.EnumNames.AddRange(Enum.GetNames(typeof(GHMIEnum)));
                    return ghmiP;
                case PALOBJECTS.KITM:
                    KITMProduct kitM = new KITMProduct() { AbstractPALLength = 76 };
                    kitM.EnumNames.AddRange(Enum.GetNames(typeof(KITMEnum)));
                    return kitM;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Throws when the reference product's ILK at address differs from type, with a message
        /// naming the object, the address and the expected type. APC, KITM and any other unlisted
        /// value throw a not-found exception before any lookup.
        /// </summary>
        public static void CheckRegistration(PALOBJECTS ObjectId, ushort address, ZalteNex.ENUM_ILK type)
        {
            bool throwException=false;
            switch (ObjectId)
            {                
                case PALOBJECTS.FLGC:
                    if (flgc.GetILK(address) != type) throwException = true;
                    break;
                case PALOBJECTS.FL300:
                case PALOBJECTS.FL170:
                case PALOBJECTS.FL450:
                    if (fl300.GetILK(address) != type) throwException = true;
                    break;
                case PALOBJECTS.GHMI:
                    if (ghmi.GetILK(address) != type) throwException = true;
                    break;
                default:
                    throw new Exception("CheckRegistration PALOBJECTS object not found, " + ObjectId);
            }
            if (throwException) throw new Exception($"Invalid Registration, {ObjectId}.{address} != {type}");
        }

        /// <summary>
        /// Every case falls through to returning material unchanged, so the result is always the
        /// object passed in.
        /// </summary>
        public static AbstractPALProduct RecyclePALProduct(PALOBJECTS ObjectId, AbstractPALProduct material)
        {
            switch (ObjectId)
            {
                case PALOBJECTS.FL300:
                case PALOBJECTS.FL170:
                case PALOBJECTS.FL450:
                    break;
                default:
                    break;
            }
            return material;
        }
    }
}
