/*
 * Holds a device's values in typed slots, one list per numeric type from byte to double, and moves
 * them between incoming frames, local writes and subscribed handlers. Subclasses create slots with
 * the Add…Field helpers, and FieldLut maps each address to a slot's kind and its index in that
 * kind's list. OnChangedActionMethod routes frames for other nodes through the Route actions and
 * stores this node's frames, firing the Changed handlers that Register attaches. UpdateField and
 * ReceivedQFrameActionMethod send slot data out through the Unicast actions. Set Node after adding
 * slots, because its setter only stamps slots that already exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalteNex;

namespace NordaRel
{
    /// <summary>
    /// One overload of GetField, UpdateField, Register and OnChangedActionMethod exists for each of
    /// the ten numeric types, and the overload is chosen at compile time by the static type of the
    /// argument. All ten overloads in a group follow the same pattern against their own list and
    /// LUT kind, so a change to one usually needs the same change in the other nine.
    /// </summary>
    public abstract class AbstractPALProduct : IPALProduct, ApplicationInterface<byte>, ApplicationInterface<sbyte>, ApplicationInterface<ushort>, ApplicationInterface<short>, ApplicationInterface<uint>, ApplicationInterface<int>, ApplicationInterface<ulong>, ApplicationInterface<long>, ApplicationInterface<float>, ApplicationInterface<double>
    {
        public Action<List<byte>, List<byte>> ReceivedMTRAction;

        // Properties
        public byte Object { get; set; }
        private byte _node;
        /// <summary>
        /// OnChangedActionMethod handles a frame locally only when the frame's Node equals this
        /// value, and routes every other frame. Setting it copies the value into the PalData of
        /// each slot already in the ten lists. AddXField does not set a node, so a slot added after
        /// Node is assigned keeps whatever node its new PalData started with.
        /// </summary>
        public byte Node
        {
            get => _node;
            set
            {
                _node = value;
                foreach (var field in bytes) { field.PalData.node = _node;}
                foreach (var field in sbytes){ field.PalData.node = _node;}
                foreach (var field in ushorts){ field.PalData.node = _node;}
                foreach (var field in shorts) { field.PalData.node = _node;}
                foreach (var field in uints) { field.PalData.node = _node;}
                foreach (var field in ints) { field.PalData.node = _node;}
                foreach (var field in ulongs){ field.PalData.node = _node;}
                foreach (var field in longs) { field.PalData.node = _node;}
                foreach (var field in floats) { field.PalData.node = _node;}
                foreach (var field in doubles) { field.PalData.node = _node;}
            }
        }
        public byte CutGroup { get; set; }
        /// <summary>
        /// GetILK, GetIndex and UpdateField treat any address at or above this value as outside the
        /// table. Those methods then index FieldLut directly, so the value is expected not to
        /// exceed FieldLut.Count. The frame handlers bound addresses by FieldLut.Count instead.
        /// </summary>
        public ushort AbstractPALLength { get; set; }
        public bool Synced { get; set; } = false;
        public FieldAccess[] Access { get { return access; } }

        public ulong OnFileUpdateVersion { get; set; }
        /// <summary>
        /// This is the next address the Add…Field helpers hand out. One counter is shared by all
        /// ten types, so addresses follow call order across types. For example, AddByteField, then
        /// AddFloatField, then AddByteField give addresses 0, 1 and 2, while the slots sit at
        /// bytes[0], floats[0] and bytes[1].
        /// </summary>
        protected ushort AddCounter = 0;

        public List<string> EnumNames { get; set; } = new List<string>();
        protected FieldAccess[] access;

        // Functions
        public bool SkipDataCheck { get; set; } = true;

        /// <summary>
        /// Every log call in the class sends its text and verbosity level here with a
        /// null-conditional invoke. With no handler attached, failures pass silently and each
        /// method still returns its normal result, for example false from UpdateField.
        /// </summary>
        public Action<string, VerL> OnServerLogAction;
        /// <summary>
        /// Reports a frame whose address lies inside FieldLut but whose LUT kind does not match the
        /// frame's type, and adds the kind the LUT expects. Callers reach it only after their
        /// address range check, so the FieldLut lookup in the message stays in range. A null LUT
        /// entry prints an empty expected kind.
        /// </summary>
        private void PostLUTError(FrameDataObject<object> data)
        {
            OnServerLogAction?.Invoke($"PAL>LUT Error: ilk:{data.ILK} node:{data.Node} addr:{data.Address} " +
                                      $"value:{data.Data} | expected ilk:{FieldLut?[data.Address]?.Type}", VerL.VerbosePal);
        }

        /// <summary>
        /// Reports a frame whose address is at or beyond FieldLut.Count. It logs this product's
        /// Node and the LUT size next to the frame's own node and address, so a frame meant for a
        /// larger table can be recognised. It logs at VerboseAll, while kind mismatches log at
        /// VerbosePal.
        /// </summary>
        private void PostAddressInvalid(FrameDataObject<object> data)
        {
            OnServerLogAction?.Invoke($"PAL>LUT Exceeded Error: Soc:{Node} ilk:{data.ILK} node:{data.Node} addr:{data.Address} LUTCount:{FieldLut.Count}",
                VerL.VerboseAll);
        }

        /// <summary>
        /// These are the outbound hooks, one per type. Each receives a slot's PalData when
        /// UpdateField writes that slot or when ReceivedQFrameActionMethod answers a Q-kind frame
        /// for it. RegisterUnitcastActions sets all ten together.
        /// </summary>
        public Action<AbstractPalData<byte>> UnicastByteAction;
        public Action<AbstractPalData<sbyte>> UnicastSByteAction;

        public Action<AbstractPalData<ushort>> UnicastUShortAction;
        public Action<AbstractPalData<short>> UnicastShortAction;

        public Action<AbstractPalData<uint>> UnicastUIntAction;
        public Action<AbstractPalData<int>> UnicastIntAction;

        public Action<AbstractPalData<ulong>> UnicastULongAction;
        public Action<AbstractPalData<long>> UnicastLongAction;

        public Action<AbstractPalData<float>> UnicastFloatAction;
        public Action<AbstractPalData<double>> UnicastDoubleAction;

        /// <summary>
        /// The first successful RegisterUnitcastActions call sets this flag, and while it stays
        /// true later calls are refused. Clearing it lets the next call replace all ten Unicast
        /// actions.
        /// </summary>
        public bool mutex;//first one gets to set methods...

        /// <summary>
        /// Installs all ten Unicast actions at once, replacing rather than adding to the previous
        /// ones, and returns true only when mutex was clear. Later calls return false and change
        /// nothing. A null argument leaves that type without an outbound hook: its UpdateField
        /// still stores the value and returns true but sends nothing.
        /// </summary>
        public bool RegisterUnitcastActions(
            Action<AbstractPalData<byte>> UnicastByte
            , Action<AbstractPalData<sbyte>> UnicastSByte
            , Action<AbstractPalData<ushort>> UnicastUShort
            , Action<AbstractPalData<short>> UnicastShort
            , Action<AbstractPalData<uint>> UnicastUInt
            , Action<AbstractPalData<int>> UnicastInt
            , Action<AbstractPalData<ulong>> UnicastULong
            , Action<AbstractPalData<long>> UnicastLong
            , Action<AbstractPalData<float>> UnicastFloat
            , Action<AbstractPalData<double>> UnicastDouble)
        {
            if (mutex == false)
            {
                UnicastByteAction = UnicastByte;
                UnicastSByteAction = UnicastSByte;
                UnicastUShortAction = UnicastUShort;
                UnicastShortAction = UnicastShort;
                UnicastUIntAction = UnicastUInt;
                UnicastIntAction = UnicastInt;
                UnicastULongAction = UnicastULong;
                UnicastLongAction = UnicastLong;
                UnicastFloatAction = UnicastFloat;
                UnicastDoubleAction = UnicastDouble;
                mutex = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Answers a Q-kind frame for one address. The address must lie inside FieldLut, the
        /// frame's Data must be true, and the LUT slot must hold the T kind of the same width and
        /// sign. When all three hold, the slot's current PalData goes out through that type's
        /// Unicast action. Slot values never change here, and the frame's node is not compared with
        /// Node.
        /// </summary>
        public void ReceivedQFrameActionMethod(FrameDataObject<object> frame)
        {
            // The range check comes first so that the FieldLut lookups in the switch never index
            // past the list. An out-of-range address is logged and dropped before Data is
            // inspected.
            if (frame.Address >= FieldLut.Count)
            {
                
                PostAddressInvalid(new FrameDataObject<object>()
                {
                    ILK = frame.ILK,
                    Node = frame.Node,
                    Address = frame.Address,
                    Data = frame.Data
                });
                
                return;
            }

            // Data must be a boxed bool. The unboxing cast throws InvalidCastException for any
            // other payload and NullReferenceException for null. A false flag ends the call and
            // nothing is sent.
            if ((bool)frame.Data == false)
                return;

            // Each Q kind pairs with exactly one T kind. For example, a CL_QU16_FRAME at address 4
            // with FieldLut[4] = {CL_TU16_FRAME, Index 1} sends ushorts[1].PalData. If FieldLut[4]
            // held CL_TS16_FRAME, or if Index were 1 while ushorts held only one slot, nothing
            // would be sent and nothing logged. Kinds not listed here are ignored.
            switch (frame.ILK)
            {
                case ENUM_ILK.CL_QU8_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TU8_FRAME)
                    {
                        // The Index is bounded against the list, so a LUT entry pointing past the
                        // end of bytes is skipped rather than making the indexer throw.
                        if (FieldLut[frame.Address].Index < bytes.Count)
                            UnicastByteAction?.Invoke(bytes[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QS8_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TS8_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < sbytes.Count)
                            UnicastSByteAction?.Invoke(sbytes[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QU16_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TU16_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < ushorts.Count)
                            UnicastUShortAction?.Invoke(ushorts[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QS16_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TS16_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < shorts.Count)
                            UnicastShortAction?.Invoke(shorts[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QU32_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TU32_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < uints.Count)
                            UnicastUIntAction?.Invoke(uints[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QS32_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TS32_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < ints.Count)
                            UnicastIntAction?.Invoke(ints[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QU64_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TU64_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < ulongs.Count)
                            UnicastULongAction?.Invoke(ulongs[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QS64_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TS64_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < longs.Count)
                            UnicastLongAction?.Invoke(longs[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QF32_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TF32_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < floats.Count)
                            UnicastFloatAction?.Invoke(floats[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
                case ENUM_ILK.CL_QF64_FRAME:
                    if (FieldLut?[frame.Address].Type == ENUM_ILK.CL_TF64_FRAME)
                    {
                        if (FieldLut[frame.Address].Index < doubles.Count)
                            UnicastDoubleAction?.Invoke(doubles[FieldLut[frame.Address].Index].PalData);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the LUT kind for an address, or CL_EOE for any address at or above
        /// AbstractPALLength. With AbstractPALLength 10, address 9 reads FieldLut[9].Type and
        /// address 10 gives CL_EOE without touching the list.
        /// </summary>
        public ENUM_ILK GetILK(ushort address)
        {
            return (address >= AbstractPALLength) ? ENUM_ILK.CL_EOE : FieldLut[address].Type;
        }

        /// <summary>
        /// Uses the same bound as GetILK. It returns the slot's position within its type's list, or
        /// -1 when the address is at or above AbstractPALLength. A caller can test for -1 before
        /// passing the result to GetField, which expects a list position and not an address.
        /// </summary>
        public Int32 GetIndex(ushort address)
        {
            return (address >= AbstractPALLength) ? -1 : FieldLut[address].Index;
        }

        /// <summary>
        /// Looks up a slot by its position within the typed list, not by address; convert an
        /// address with GetIndex first. Past the end of the list it returns false with a null out
        /// value. On success it hands out the slot's own PalData object, so writes made through it
        /// bypass both Changed and the Unicast actions.
        /// </summary>
        public bool GetField(ushort index, out AbstractPalData<byte> apl)
        {
            if (index < bytes.Count)
            {
                apl = bytes[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        public bool GetField(ushort index, out AbstractPalData<sbyte> apl)
        {
            if (index < sbytes.Count)
            {
                apl = sbytes[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        /// <summary>
        /// The ushort overload works the same way. Index 0 is the first ushort slot added, whatever
        /// address AddCounter gave it. For example, if a byte was added first, that first ushort
        /// slot carries address 1 but is still reached here as index 0.
        /// </summary>
        public bool GetField(ushort index, out AbstractPalData<ushort> apl)
        {
            if (index < ushorts.Count)
            {
                apl = ushorts[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        public bool GetField(ushort index, out AbstractPalData<short> apl)
        {
            if (index < shorts.Count)
            {
                apl = shorts[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        public bool GetField(ushort index, out AbstractPalData<uint> apl)
        {
            if (index < uints.Count)
            {
                apl = uints[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        public bool GetField(ushort index, out AbstractPalData<int> apl)
        {
            if (index < ints.Count)
            {
                apl = ints[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        public bool GetField(ushort index, out AbstractPalData<ulong> apl)
        {
            if (index < ulongs.Count)
            {
                apl = ulongs[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        public bool GetField(ushort index, out AbstractPalData<long> apl)
        {
            if (index < longs.Count)
            {
                apl = longs[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        /// <summary>
        /// For floats, as in every overload, the caller's out variable type chooses the list.
        /// Passing an index meant for ints therefore looks in floats and can succeed on an
        /// unrelated slot.
        /// </summary>
        public bool GetField(ushort index, out AbstractPalData<float> apl)
        {
            if (index < floats.Count)
            {
                apl = floats[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }
        public bool GetField(ushort index, out AbstractPalData<double> apl)
        {
            if (index < doubles.Count)
            {
                apl = doubles[index].PalData;
                return true;
            }
            apl = null;
            return false;
        }

        /// <summary>
        /// Writes a value to the slot at an address and pushes it out. The address must be below
        /// AbstractPALLength, FieldLut must mark it CL_TU8_FRAME, and its Index must lie inside
        /// bytes. On success the slot's data is replaced, a Trace line is written,
        /// UnicastByteAction receives the PalData, and true is returned. Changed handlers are not
        /// fired; only incoming frames fire them.
        /// </summary>
        public bool UpdateField(ushort address, byte data)
        {
            // An address at or above AbstractPALLength returns false without any log line, unlike
            // the kind and index failures below. The FieldLut index that follows relies on
            // AbstractPALLength being no larger than the LUT.
            if (address < AbstractPALLength)
            {
                // A null FieldLut gives a null kind here, which fails the comparison and is logged
                // as an invalid update instead of throwing. A null entry inside the list is not
                // guarded by this expression.
                if (FieldLut?[address].Type == ENUM_ILK.CL_TU8_FRAME)
                {
                    if (FieldLut[address].Index < bytes.Count)
                    {
                        bytes[FieldLut[address].Index].PalData.data = data;
                        // Trace output reaches listeners only in builds that define TRACE. Only
                        // the byte overload writes it.
                        Trace.WriteLine($"UpdateField->{bytes[FieldLut[address].Index].PalData.data}");
                        UnicastByteAction?.Invoke(bytes[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, byte!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update byte LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// Same checks and steps as the byte overload, for CL_TS8_FRAME slots in sbytes and without
        /// the Trace line. For example, with FieldLut[7] = {CL_TS8_FRAME, Index 0}, writing -5 sets
        /// sbytes[0] to -5, passes it to UnicastSByteAction and returns true. If FieldLut[7] is of
        /// kind CL_TU8_FRAME instead, the call logs the address and returns false.
        /// </summary>
        public bool UpdateField(ushort address, sbyte data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TS8_FRAME)
                {
                    if (FieldLut[address].Index < sbytes.Count)
                    {
                        sbytes[FieldLut[address].Index].PalData.data = data;
                        UnicastSByteAction?.Invoke(sbytes[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, sbyte!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update sbyte LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The ushort overload, for CL_TU16_FRAME slots. The argument's static type picks the
        /// overload, so a plain literal such as 5 binds to the int overload and fails the kind
        /// check on a ushort slot. Cast it to ushort to reach this one.
        /// </summary>
        public bool UpdateField(ushort address, ushort data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TU16_FRAME)
                {
                    if (FieldLut[address].Index < ushorts.Count)
                    {
                        ushorts[FieldLut[address].Index].PalData.data = data;
                        UnicastUShortAction?.Invoke(ushorts[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, ushort!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update ushort LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The short overload, for CL_TS16_FRAME slots. An index outside shorts logs the OOB
        /// message and returns false, leaving every slot untouched and sending nothing.
        /// </summary>
        public bool UpdateField(ushort address, short data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TS16_FRAME)
                {
                    if (FieldLut[address].Index < shorts.Count)
                    {
                        shorts[FieldLut[address].Index].PalData.data = data;
                        UnicastShortAction?.Invoke(shorts[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, short!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update short LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The uint overload, for CL_TU32_FRAME slots. A value written as 5u selects it, while a
        /// bare 5 selects the int overload.
        /// </summary>
        public bool UpdateField(ushort address, uint data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TU32_FRAME)
                {
                    if (FieldLut[address].Index < uints.Count)
                    {
                        uints[FieldLut[address].Index].PalData.data = data;
                        UnicastUIntAction?.Invoke(uints[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, uint!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update uint LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The int overload, for CL_TS32_FRAME slots. An unsuffixed integer literal binds here, so
        /// calls aimed at other integer kinds need an explicit cast or suffix.
        /// </summary>
        public bool UpdateField(ushort address, int data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TS32_FRAME)
                {
                    if (FieldLut[address].Index < ints.Count)
                    {
                        ints[FieldLut[address].Index].PalData.data = data;
                        UnicastIntAction?.Invoke(ints[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, int!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update int LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The ulong overload, for CL_TU64_FRAME slots. A literal needs the UL suffix or a cast to
        /// reach it.
        /// </summary>
        public bool UpdateField(ushort address, ulong data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TU64_FRAME)
                {
                    if (FieldLut[address].Index < ulongs.Count)
                    {
                        ulongs[FieldLut[address].Index].PalData.data = data;
                        UnicastULongAction?.Invoke(ulongs[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, ulong!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update ulong LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The long overload, for CL_TS64_FRAME slots. A literal needs the L suffix or a cast to
        /// reach it.
        /// </summary>
        public bool UpdateField(ushort address, long data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TS64_FRAME)
                {
                    if (FieldLut[address].Index < longs.Count)
                    {
                        longs[FieldLut[address].Index].PalData.data = data;
                        UnicastLongAction?.Invoke(longs[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, long!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update long LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The float overload, for CL_TF32_FRAME slots. 1.5f selects it, while 1.5 selects the
        /// double overload and would be rejected by a float slot's kind check.
        /// </summary>
        public bool UpdateField(ushort address, float data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TF32_FRAME)
                {
                    if (FieldLut[address].Index < floats.Count)
                    {
                        floats[FieldLut[address].Index].PalData.data = data;
                        UnicastFloatAction?.Invoke(floats[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, float!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update float LUT! A={address}", VerL.VerbosePal);
            }
            return false;
        }
        /// <summary>
        /// The double overload, for CL_TF64_FRAME slots. Its kind-mismatch log line carries no
        /// address, unlike the other nine.
        /// </summary>
        public bool UpdateField(ushort address, double data)
        {
            if (address < AbstractPALLength)
            {
                if (FieldLut?[address].Type == ENUM_ILK.CL_TF64_FRAME)
                {
                    if (FieldLut[address].Index < doubles.Count)
                    {
                        doubles[FieldLut[address].Index].PalData.data = data;
                        UnicastDoubleAction?.Invoke(doubles[FieldLut[address].Index].PalData);
                        return true;
                    }
                    OnServerLogAction?.Invoke($"PAL>LUT Update Index OOB, double!", VerL.VerbosePal);
                }
                else
                    OnServerLogAction?.Invoke($"PAL>Invalid Update double LUT!", VerL.VerbosePal);
            }
            return false;
        }

        /// <summary>
        /// Attaches a Changed handler to the slot at an address, after checking that the LUT kind
        /// is CL_TU8_FRAME and that the Index lies inside bytes. It also stamps the slot's PalData
        /// with that kind and address, replacing the address AddCounter gave it. Handlers add up,
        /// so registering one method twice runs it twice per change. An Address at or beyond
        /// FieldLut.Count makes the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<byte>> method)
        {
            // The ?. after the indexer makes a null LUT entry compare unequal, so it is logged as
            // an invalid register instead of throwing.
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TU8_FRAME)
            {
                if (FieldLut[Address].Index < bytes.Count)
                {
                    bytes[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    bytes[FieldLut[Address].Index].PalData.address = Address;
                    // The phantom logger attached by AddByteField stays subscribed next to this
                    // handler until RemoveAllPhantomActions runs.
                    bytes[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, byte!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register byte LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// Same steps for CL_TS8_FRAME slots in sbytes. For example, Register(3, h) with
        /// FieldLut[3] = {CL_TS8_FRAME, Index 2} and three sbyte slots sets sbytes[2]'s address to
        /// 3 and subscribes h. With only two sbyte slots, the same call logs the OOB message and
        /// returns false.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<sbyte>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TS8_FRAME)
            {
                if (FieldLut[Address].Index < sbytes.Count)
                {
                    sbytes[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    sbytes[FieldLut[Address].Index].PalData.address = Address;
                    sbytes[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, sbyte!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register sbyte LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The handler's parameter type, AbstractPalData&lt;ushort&gt;, selects this overload. The
        /// LUT kind at the address must therefore be CL_TU16_FRAME, or the call logs and returns
        /// false.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<ushort>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TU16_FRAME)
            {
                if (FieldLut[Address].Index < ushorts.Count)
                {
                    ushorts[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    ushorts[FieldLut[Address].Index].PalData.address = Address;
                    ushorts[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, ushort!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register ushort LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The short overload, for CL_TS16_FRAME slots. On success the slot's PalData.address
        /// becomes the registered address, so later handlers and Unicast actions see it.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<short>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TS16_FRAME)
            {
                if (FieldLut[Address].Index < shorts.Count)
                {
                    shorts[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    shorts[FieldLut[Address].Index].PalData.address = Address;
                    shorts[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, short!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register short LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The uint overload, for CL_TU32_FRAME slots. Registering a uint handler on a
        /// CL_TS32_FRAME address fails even though both are 32 bits wide.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<uint>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TU32_FRAME)
            {
                if (FieldLut[Address].Index < uints.Count)
                {
                    uints[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    uints[FieldLut[Address].Index].PalData.address = Address;
                    uints[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, uint!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register uint LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The int overload, for CL_TS32_FRAME slots, bounded by ints.Count.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<int>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TS32_FRAME)
            {
                if (FieldLut[Address].Index < ints.Count)
                {
                    ints[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    ints[FieldLut[Address].Index].PalData.address = Address;
                    ints[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, int!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register int LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The ulong overload, for CL_TU64_FRAME slots, bounded by ulongs.Count.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<ulong>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TU64_FRAME)
            {
                if (FieldLut[Address].Index < ulongs.Count)
                {
                    ulongs[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    ulongs[FieldLut[Address].Index].PalData.address = Address;
                    ulongs[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, ulong!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register ulong LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The long overload, for CL_TS64_FRAME slots, bounded by longs.Count.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<long>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TS64_FRAME)
            {
                if (FieldLut[Address].Index < longs.Count)
                {
                    longs[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    longs[FieldLut[Address].Index].PalData.address = Address;
                    longs[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, long!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register long LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The float overload, for CL_TF32_FRAME slots, bounded by floats.Count.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<float>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TF32_FRAME)
            {
                if (FieldLut[Address].Index < floats.Count)
                {
                    floats[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    floats[FieldLut[Address].Index].PalData.address = Address;
                    floats[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, float!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register float LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// The double overload, for CL_TF64_FRAME slots, bounded by doubles.Count.
        /// </summary>
        public bool Register(ushort Address, Action<AbstractPalData<double>> method)
        {
            if (FieldLut?[Address]?.Type == ENUM_ILK.CL_TF64_FRAME)
            {
                if (FieldLut[Address].Index < doubles.Count)
                {
                    doubles[FieldLut[Address].Index].PalData.ilk = FieldLut[Address].Type;
                    doubles[FieldLut[Address].Index].PalData.address = Address;
                    doubles[FieldLut[Address].Index].Changed += method;
                    return true;
                }
                OnServerLogAction?.Invoke($"PAL>LUT Register Index OOB, double!", VerL.VerbosePal);
            }
            else
                OnServerLogAction?.Invoke($"PAL>Invalid Register double LUT!", VerL.VerbosePal);
            return false;
        }
        /// <summary>
        /// These forwarders, one per type, handle frames whose node differs from Node. They only
        /// grow, through RegisterRouteAction, and nothing in this class removes them.
        /// </summary>
        Action<AbstractPalData<byte>> RouteU8Action;
        Action<AbstractPalData<sbyte>> RouteS8Action;

        Action<AbstractPalData<ushort>> RouteU16Action;
        Action<AbstractPalData<short>> RouteS16Action;

        Action<AbstractPalData<uint>> RouteU32Action;
        Action<AbstractPalData<int>> RouteS32Action;

        Action<AbstractPalData<ulong>> RouteU64Action;
        Action<AbstractPalData<long>> RouteS64Action;

        Action<AbstractPalData<float>> RouteF32Action;
        Action<AbstractPalData<double>> RouteF64Action;

        /// <summary>
        /// Adds each argument to the matching route delegate instead of replacing it. Every call
        /// therefore stacks another set of forwarders, and each routed frame reaches all of them in
        /// the order they were added. A null argument adds nothing for its type.
        /// </summary>
        public void RegisterRouteAction(
            Action<AbstractPalData<byte>> routeU8Action
            , Action<AbstractPalData<sbyte>> routeS8Action
            , Action<AbstractPalData<ushort>> routeU16Action
            , Action<AbstractPalData<short>> routeS16Action
            , Action<AbstractPalData<uint>> routeU32Action
            , Action<AbstractPalData<int>> routeS32Action
            , Action<AbstractPalData<ulong>> routeU64Action
            , Action<AbstractPalData<long>> routeS64Action
            , Action<AbstractPalData<float>> routeF32Action
            , Action<AbstractPalData<double>> routeF64Action)
        {
            RouteU8Action += routeU8Action;
            RouteS8Action += routeS8Action;
            RouteU16Action += routeU16Action;
            RouteS16Action += routeS16Action;
            RouteU32Action += routeU32Action;
            RouteS32Action += routeS32Action;
            RouteU64Action += routeU64Action;
            RouteS64Action += routeS64Action;
            RouteF32Action += routeF32Action;
            RouteF64Action += routeF64Action;
        }

        /// <summary>
        /// Entry point for a byte value frame. A frame whose Node differs from this product's Node
        /// is not stored; it is converted into a new AbstractPalData&lt;byte&gt; and handed to
        /// RouteU8Action. A frame for this node is checked against FieldLut, and an out-of-range
        /// address or a kind mismatch is logged and dropped. Otherwise the value goes into bytes
        /// and the slot's Changed handlers, phantom logger included, receive its PalData.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<byte> data)
        {
            // Node 0 with address 0 writes a console line and then continues down the normal path
            // below. Only the byte overload has this check.
            if (data.Node == 0 && data.Address == 0)
            {
                Console.WriteLine("Got It!");
            }

            // Example with Node 3: a frame for node 5 goes to RouteU8Action even if its address
            // exists here. A frame for node 3 at address 2, with FieldLut[2] = {CL_TU8_FRAME,
            // Index 0}, lands in bytes[0].
            if (Node != data.Node)
            {
                RouteU8Action?.Invoke(new AbstractPalData<byte>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    // This path has no Index < bytes.Count test like UpdateField and Register
                    // have. A LUT index past the end of the list makes the indexer throw instead
                    // of logging.
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TU8_FRAME)
                    {
                        // With SkipDataCheck true, the default, the comparison is bypassed and
                        // every accepted frame rewrites the slot and fires Changed. With it false,
                        // a frame carrying the value already stored does nothing, for example 12
                        // arriving while bytes[0] holds 12.
                        if (data.Data != bytes?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            // The value is stored before the handlers are invoked, so a handler
                            // that reads the slot or calls GetField sees the new value.
                            bytes[FieldLut[data.Address].Index].PalData.data = data.Data;
                            bytes[FieldLut[data.Address].Index]?.Changed?.Invoke(
                                bytes[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }
        /// <summary>
        /// Same flow as the byte overload, for sbyte frames. Other nodes go to RouteS8Action, and
        /// this node's frames must map to a CL_TS8_FRAME slot. There is no console check for node 0
        /// and address 0.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<sbyte> data)
        {
            if (Node != data.Node)
            {
                RouteS8Action?.Invoke(new AbstractPalData<sbyte>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    // An sbyte frame at an address whose LUT kind is CL_TU8_FRAME, for instance,
                    // is logged by PostLUTError with the expected kind and then dropped. Kinds
                    // must match exactly even when the value would fit.
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TS8_FRAME)
                    {
                        if (data.Data != sbytes?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            sbytes[FieldLut[data.Address].Index].PalData.data = data.Data;
                            sbytes[FieldLut[data.Address].Index]?.Changed?.Invoke(
                                sbytes[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }
        /// <summary>
        /// ushort frames follow the same flow: other nodes go to RouteU16Action, and this node's
        /// frames go into a CL_TU16_FRAME slot in ushorts.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<ushort> data)
        {
            if (Node != data.Node)
            {
                RouteU16Action?.Invoke(new AbstractPalData<ushort>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TU16_FRAME)
                    {
                        // Example with SkipDataCheck false: ushorts[1] holds 500. A frame carrying
                        // 500 fires nothing, while a frame carrying 501 stores it and fires
                        // Changed once.
                        if (data.Data != ushorts?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            ushorts[FieldLut[data.Address].Index].PalData.data = data.Data;
                            ushorts[FieldLut[data.Address].Index]?.Changed?.Invoke(ushorts[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }
        /// <summary>
        /// short frames: other nodes go to RouteS16Action, and this node's frames go into a
        /// CL_TS16_FRAME slot in shorts.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<short> data)
        {
            if (Node != data.Node)
            {
                RouteS16Action?.Invoke(new AbstractPalData<short>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TS16_FRAME)
                    {
                        if (data.Data != shorts?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            shorts[FieldLut[data.Address].Index].PalData.data = data.Data;
                            shorts[FieldLut[data.Address].Index]?.Changed?.Invoke(shorts[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }

        /// <summary>
        /// uint frames: other nodes go to RouteU32Action, and this node's frames go into a
        /// CL_TU32_FRAME slot in uints.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<uint> data)
        {
            if (Node != data.Node)
            {
                RouteU32Action?.Invoke(new AbstractPalData<uint>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TU32_FRAME)
                    {
                        if (data.Data != uints?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            uints[FieldLut[data.Address].Index].PalData.data = data.Data;
                            uints[FieldLut[data.Address].Index]?.Changed?.Invoke(uints[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }
        /// <summary>
        /// int frames: other nodes go to RouteS32Action, and this node's frames go into a
        /// CL_TS32_FRAME slot in ints.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<int> data)
        {
            if (Node != data.Node)
            {
                RouteS32Action?.Invoke(new AbstractPalData<int>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TS32_FRAME)
                    {
                        if (data.Data != ints?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            ints[FieldLut[data.Address].Index].PalData.data = data.Data;
                            ints[FieldLut[data.Address].Index]?.Changed?.Invoke(ints[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }

        /// <summary>
        /// ulong frames: other nodes go to RouteU64Action, and this node's frames go into a
        /// CL_TU64_FRAME slot in ulongs.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<ulong> data)
        {
            if (Node != data.Node)
            {
                RouteU64Action?.Invoke(new AbstractPalData<ulong>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TU64_FRAME)
                    {
                        if (data.Data != ulongs?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            ulongs[FieldLut[data.Address].Index].PalData.data = data.Data;
                            ulongs[FieldLut[data.Address].Index]?.Changed?.Invoke(ulongs[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }
        /// <summary>
        /// long frames: other nodes go to RouteS64Action, and this node's frames go into a
        /// CL_TS64_FRAME slot in longs.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<long> data)
        {
            if (Node != data.Node)
            {
                RouteS64Action?.Invoke(new AbstractPalData<long>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TS64_FRAME)
                    {
                        if (data.Data != longs?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            longs[FieldLut[data.Address].Index].PalData.data = data.Data;
                            longs[FieldLut[data.Address].Index]?.Changed?.Invoke(longs[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }
        /// <summary>
        /// float frames: other nodes go to RouteF32Action, and this node's frames go into a
        /// CL_TF32_FRAME slot in floats.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<float> data)
        {
            if (Node != data.Node)
            {
                RouteF32Action?.Invoke(new AbstractPalData<float>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TF32_FRAME)
                    {
                        // With SkipDataCheck false the comparison uses !=. A NaN therefore always
                        // counts as a change, because NaN never equals itself, while 0.0f arriving
                        // over a stored -0.0f counts as unchanged. The double overload below
                        // compares the same way.
                        if (data.Data != floats?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            floats[FieldLut[data.Address].Index].PalData.data = data.Data;
                            floats[FieldLut[data.Address].Index]?.Changed?.Invoke(floats[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }
        }
        /// <summary>
        /// double frames: other nodes go to RouteF64Action, and this node's frames go into a
        /// CL_TF64_FRAME slot in doubles.
        /// </summary>
        public void OnChangedActionMethod(FrameDataObject<double> data)
        {
            if (Node != data.Node)
            {
                RouteF64Action?.Invoke(new AbstractPalData<double>().Convert(data));
            }
            else
            {
                if (data.Address >= FieldLut.Count)//Device LUT Table does not contain this address, risky time.....
                {
                    PostAddressInvalid(new FrameDataObject<object>()
                    {
                        ILK = data.ILK,
                        Node = data.Node,
                        Address = data.Address,
                        Data = data.Data
                    });
                }
                else
                {
                    if (FieldLut?[data.Address]?.Type == ENUM_ILK.CL_TF64_FRAME)
                    {
                        if (data.Data != doubles?[FieldLut[data.Address].Index].PalData.data || SkipDataCheck)
                        {
                            doubles[FieldLut[data.Address].Index].PalData.data = data.Data;
                            doubles[FieldLut[data.Address].Index]?.Changed?.Invoke(doubles[FieldLut[data.Address].Index].PalData);
                        }
                    }
                    else
                        PostLUTError(new FrameDataObject<object>()
                        {
                            ILK = data.ILK,
                            Node = data.Node,
                            Address = data.Address,
                            Data = data.Data
                        });
                }
            }

        }

        public void OnSyncReceivedActionMethod(ENUM_SYNC_OPCODES command)
        {
        }

        // Phantoms
        protected void PhantomByte(AbstractPalData<byte> b)
        {
            // Each new slot starts with a phantom logger like this one. It ignores the value and
            // only logs the type, so one log line per Changed firing shows a slot receiving data.
            // RemoveAllPhantomActions detaches these loggers.
            OnServerLogAction?.Invoke($"PAL>Phantom byte!", VerL.VerbosePal);
        }
        protected void PhantomSByte(AbstractPalData<sbyte> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom sbyte!", VerL.VerbosePal);
        }
        protected void PhantomUShort(AbstractPalData<ushort> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom ushort!", VerL.VerbosePal);
        }
        protected void PhantomShort(AbstractPalData<short> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom short!", VerL.VerbosePal);
        }
        protected void PhantomUInt(AbstractPalData<uint> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom uint!", VerL.VerbosePal);
        }
        protected void PhantomInt(AbstractPalData<int> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom int!", VerL.VerbosePal);
        }
        protected void PhantomULong(AbstractPalData<ulong> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom ulong!", VerL.VerbosePal);
        }
        protected void PhantomLong(AbstractPalData<long> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom long!", VerL.VerbosePal);
        }
        protected void PhantomFloat(AbstractPalData<float> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom float!", VerL.VerbosePal);
        }
        protected void PhantomDouble(AbstractPalData<double> b)
        {
            OnServerLogAction?.Invoke($"PAL>Phantom double!", VerL.VerbosePal);
        }

        /// <summary>
        /// Detaches the phantom loggers from every slot in all ten lists and leaves handlers added
        /// through Register in place. Removing a logger from a slot that no longer has one changes
        /// nothing, so a second call has no effect. Slots added afterwards still get a phantom
        /// logger.
        /// </summary>
        public void RemoveAllPhantomActions()
        {
            foreach (var field in bytes) { field.Changed -= PhantomByte; }
            foreach (var field in sbytes) { field.Changed -= PhantomSByte; }
            foreach (var field in ushorts) { field.Changed -= PhantomUShort; }
            foreach (var field in shorts) { field.Changed -= PhantomShort; }
            foreach (var field in uints) { field.Changed -= PhantomUInt; }
            foreach (var field in ints) { field.Changed -= PhantomInt; }
            foreach (var field in ulongs) { field.Changed -= PhantomULong; }
            foreach (var field in longs) { field.Changed -= PhantomLong; }
            foreach (var field in floats) { field.Changed -= PhantomFloat; }
            foreach (var field in doubles) { field.Changed -= PhantomDouble; }
        }

        /// <summary>
        /// Appends a byte slot with its initial value, the CL_TU8_FRAME kind and the next
        /// AddCounter address, and subscribes PhantomByte. It leaves FieldLut and the slot's node
        /// untouched. Address-based methods find the slot only through a FieldLut entry whose Index
        /// equals its position in bytes, which is bytes.Count - 1 right after this Add.
        /// </summary>
        protected void AddByteField(byte d)
        {
            var f = new CLByteField { PalData = new AbstractPalData<byte>() };
            f.PalData.ilk = ENUM_ILK.CL_TU8_FRAME;
            f.PalData.data = d;
            // Post-increment: the slot takes the current counter value and the counter moves on,
            // so the first field added to a product gets address 0.
            f.PalData.address = AddCounter++;
            f.Changed += PhantomByte;
            bytes.Add(f);
        }
        /// <summary>
        /// Same as AddByteField for sbyte slots, with kind CL_TS8_FRAME. Because the counter is
        /// shared, interleaving types leaves gaps: bytes may hold addresses 0 and 2 while an sbyte
        /// added between them holds 1.
        /// </summary>
        protected void AddSByteField(sbyte d)
        {
            var f = new CLSByteField{ PalData = new AbstractPalData<sbyte>()};
            f.PalData.ilk = ENUM_ILK.CL_TS8_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomSByte;
            sbytes.Add(f);
        }
        /// <summary>
        /// Adds a ushort slot with kind CL_TU16_FRAME and the PhantomUShort logger. Its list
        /// position is its GetField index.
        /// </summary>
        protected void AddUShortField(UInt16 d)
        {
            var f = new CLUShortField{ PalData = new AbstractPalData<ushort>()};
            f.PalData.ilk = ENUM_ILK.CL_TU16_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomUShort;
            ushorts.Add(f);
        }
        /// <summary>
        /// Adds a short slot with kind CL_TS16_FRAME and the PhantomShort logger.
        /// </summary>
        protected void AddShortField(short d)
        {
            var f = new CLShortField{ PalData = new AbstractPalData<short>()};
            f.PalData.ilk = ENUM_ILK.CL_TS16_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomShort;
            shorts.Add(f);
        }
        /// <summary>
        /// Adds a uint slot with kind CL_TU32_FRAME and the PhantomUInt logger.
        /// </summary>
        protected void AddUIntField(uint d)
        {
            var f = new CLUIntField{ PalData = new AbstractPalData<uint>()};
            f.PalData.ilk = ENUM_ILK.CL_TU32_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomUInt;
            uints.Add(f);
        }
        /// <summary>
        /// Adds an int slot with kind CL_TS32_FRAME and the PhantomInt logger.
        /// </summary>
        protected void AddIntField(int d)
        {
            var f = new CLIntField{ PalData = new AbstractPalData<int>()};
            f.PalData.ilk = ENUM_ILK.CL_TS32_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomInt;
            ints.Add(f);    
        }
        /// <summary>
        /// Adds a ulong slot with kind CL_TU64_FRAME and the PhantomULong logger.
        /// </summary>
        protected void AddULongField(ulong d)
        {
            var f = new CLULongField{ PalData = new AbstractPalData<ulong>()};
            f.PalData.ilk = ENUM_ILK.CL_TU64_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomULong;
            ulongs.Add(f);
        }
        /// <summary>
        /// Adds a long slot with kind CL_TS64_FRAME and the PhantomLong logger.
        /// </summary>
        protected void AddLongField(long d)
        {
            var f = new CLLongField{ PalData = new AbstractPalData<long>()};
            f.PalData.ilk = ENUM_ILK.CL_TS64_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomLong;
            longs.Add(f);
        }
        /// <summary>
        /// Adds a float slot with kind CL_TF32_FRAME and the PhantomFloat logger.
        /// </summary>
        protected void AddFloatField(float d)
        {
            var f = new CLFloatField{ PalData = new AbstractPalData<float>()};
            f.PalData.ilk = ENUM_ILK.CL_TF32_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomFloat;
            floats.Add(f);
        }
        /// <summary>
        /// Adds a double slot with kind CL_TF64_FRAME and the PhantomDouble logger.
        /// </summary>
        protected void AddDoubleField(double d)
        {
            var f = new CLDoubleField{ PalData = new AbstractPalData<double>()};
            f.PalData.ilk = ENUM_ILK.CL_TF64_FRAME;
            f.PalData.data = d;
            f.PalData.address = AddCounter++;
            f.Changed += PhantomDouble;
            doubles.Add(f);
        }
      
        // Fields
        protected List<CLByteField> bytes = new List<CLByteField>();
        /// <summary>
        /// Like bytes above, each list is ordered by its Add calls, and a slot's position is the
        /// Index a FieldLut entry points to. Reordering the Add calls changes which slot an address
        /// reaches unless FieldLut changes with it.
        /// </summary>
        protected List<CLSByteField> sbytes = new List<CLSByteField>();
        protected List<CLUShortField> ushorts = new List<CLUShortField>();
        protected List<CLShortField> shorts = new List<CLShortField>();
        protected List<CLUIntField> uints = new List<CLUIntField>();
        protected List<CLIntField> ints = new List<CLIntField>();
        protected List<CLULongField> ulongs = new List<CLULongField>();
        protected List<CLLongField> longs = new List<CLLongField>();
        protected List<CLFloatField> floats = new List<CLFloatField>();
        protected List<CLDoubleField> doubles = new List<CLDoubleField>();
        /// <summary>
        /// Entry n describes address n: its Type picks one of the ten lists and its Index picks the
        /// slot. The frame handlers check addresses against Count, GetILK, GetIndex and UpdateField
        /// check AbstractPALLength, and Register checks neither. Register and OnChangedActionMethod
        /// treat a null entry as a kind mismatch.
        /// </summary>
        public List<CLPALField> FieldLut = new List<CLPALField>();
        public List<bool> NodeWrite = new List<bool>();
    }
}
