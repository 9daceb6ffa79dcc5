using NordaRel;
using TelbeRix;
using Xunit;
using ZalteNex;

namespace GarlaZa.Tests
{
    public class PalFactoryTests
    {
        /// <summary>
        /// The server builds a connection's product with the factory and walks FieldLut up to
        /// AbstractPALLength; each table says its length, the wire type and access of each field.
        /// </summary>
        [Theory]
        [InlineData(PALOBJECTS.FLGC, 131, 2, ENUM_ILK.CL_TU16_FRAME, FieldAccess.RW, 6, FieldAccess.N)]
        [InlineData(PALOBJECTS.FL300, 75, 27, ENUM_ILK.CL_TS8_FRAME, FieldAccess.RW, 26, FieldAccess.R)]
        public void ProductHasFieldsAndAccessOfItsTable(PALOBJECTS type, int length, ushort field, ENUM_ILK ilk, FieldAccess access, int other, FieldAccess otherAccess)
        {
            var pal = CLPALFactory.GenerateNewProduct(type);

            Assert.Equal((byte)type, pal.Object);
            Assert.Equal(length, pal.AbstractPALLength);
            Assert.Equal(length, pal.FieldLut.Count);
            Assert.Equal(length, pal.Access.Length);
            Assert.Equal(ilk, pal.GetILK(field));
            Assert.Equal(ENUM_ILK.CL_EOE, pal.GetILK((ushort)length));
            Assert.Equal(access, pal.Access[field]);
            Assert.Equal(otherAccess, pal.Access[other]);
        }

        /// <summary>
        /// FL170, FL300 and FL450 share one table; the factory writes each one's PAL id into field 0.
        /// </summary>
        [Fact]
        public void Fl170ProductCarriesItsPalIdInFieldZero()
        {
            var pal = CLPALFactory.GenerateNewProduct(PALOBJECTS.FL170);

            Assert.True(pal.GetField((ushort)pal.GetIndex(0), out AbstractPalData<byte> id));
            Assert.Equal(6, id.data);
        }
    }
}
