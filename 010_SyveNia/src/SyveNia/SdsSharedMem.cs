using System.IO.MemoryMappedFiles;

namespace SyveNia
{
    /// <summary>
    /// Maps one SdsSyveNia block into a named memory-mapped file, so every process opening the same
    /// name sees the same bytes. Write, read and UpdateSDS do nothing until a CreateMem overload
    /// has run.
    /// </summary>
    public class SdsSharedMem
    {
        /// <summary>
        /// Layout of the shared block. Other programs reading the map depend on field order and
        /// types; changing one field moves every offset after it.
        /// </summary>
        public struct SdsSyveNia
        {
            // Cut Data:
            public int material;
            public double thickness;
            public int current;
            public int process;
            public int cut_gas_combo;
            public double cut_plasma_gas_psi;
            public double cut_shield_gas_psi;
            public double cut_arc_volts;
            public double cut_pierce_height;
            public double cut_speed;
            public double cut_height;
            public double cut_pierce_delay;
            public double cut_kerf;
            public double cut_transfer_height;

            // Mark Data:
            public int mark_gas_combo;
            public double mark_plasma_gas_psi;
            public double mark_shield_gas_psi;
            public double mark_arc_volts;
            public double mark_pierce_height;
            public double mark_speed;
            public double mark_height;
            public double mark_pierce_delay;
            public double mark_kerf;
            public double mark_transfer_height;
        };

        MemoryMappedFile MMF;
        MemoryMappedViewAccessor MMVA;
        unsafe byte* pointer = null;
        unsafe void* root = null;
        unsafe SdsSyveNia* local_ep;
        unsafe SdsSyveNia* echo_ep;
        bool created = false;
        long Size = 0;

        public unsafe SdsSharedMem()
        {
        }

        /// <summary>
        /// Windows shares a named map between processes. Mono keeps map names to its own process,
        /// so there the map is the file of that name in /dev/shm, which other programs map as well.
        /// </summary>
        static MemoryMappedFile CreateOrOpenMap(string name, long size)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
                return MemoryMappedFile.CreateFromFile(System.IO.Path.Combine("/dev/shm", name), System.IO.FileMode.OpenOrCreate, null, size);
            return MemoryMappedFile.CreateOrOpen(name, size);
        }

        public unsafe void CreateMem()
        {
            // create the mem mapped file
            MMF = CreateOrOpenMap("SdsSyveNia", sizeof(SdsSyveNia));
            MMVA = MMF.CreateViewAccessor();
            MMVA.SafeMemoryMappedViewHandle.AcquirePointer(ref pointer);
            root = (void*)pointer;
            local_ep = (SdsSyveNia*)root;
            // Size bounds both byte-copy loops, so exactly one SdsSyveNia is copied each time.
            Size = sizeof(SdsSyveNia);
            created = true;
        }

        public unsafe void CreateMem(string name)
        {
            // create the mem mapped file

            MMF = CreateOrOpenMap(name, sizeof(SdsSyveNia));
            MMVA = MMF.CreateViewAccessor();
            MMVA.SafeMemoryMappedViewHandle.AcquirePointer(ref pointer);
            root = (void*)pointer;
            local_ep = (SdsSyveNia*)root;
            Size = sizeof(SdsSyveNia);
            created = true;
        }

        public void DisposeMem()
        {
            // A second call, or a call before CreateMem, does nothing.
            if (created)
            {
                MMVA.Dispose();
                MMF.Dispose();
                created = false;
            }
        }

        /// <summary>
        /// ep must point to at least sizeof(SdsSyveNia) readable bytes, because the whole shared
        /// block is overwritten from it.
        /// </summary>
        public unsafe void WriteToMem(byte* ep)
        {
            if (created)
            {
                byte* cp = pointer;

                for (int i = 0; i < Size; i++)
                {
                    *cp++ = *ep++;
                }
            }
        }

        /// <summary>
        /// ep must point to at least sizeof(SdsSyveNia) writable bytes.
        /// </summary>
        public unsafe void ReadFromMem(byte* ep)
        {
            if (created)
            {
                byte* cp = pointer;

                for (int i = 0; i < Size; i++)
                {
                    *ep++ = *cp++;
                }
            }
        }

        public unsafe void UpdateSDS(VmdChartAdapter cutData, VmdChartAdapter markData, bool isMetric, bool isMarking)
        {
            if (!created) return;

            // mapping
            // Cut Data:
            local_ep->material = (int)(cutData.MATERIAL);
            local_ep->thickness = cutData.THICKNESS;
            local_ep->current = (int)(cutData.CURRENT);
            // process comes from the mode flag rather than the chart: 2 while marking, 1
            // otherwise.
            local_ep->process = isMarking ? 2 : 1;
            local_ep->cut_gas_combo = (int)(cutData.GAS_COMBO);
            local_ep->cut_plasma_gas_psi = cutData.PLASMA_PRESSURE;
            local_ep->cut_shield_gas_psi = cutData.SHIELD_PRESSURE;
            local_ep->cut_arc_volts = cutData.THC_ARC_VOLTS;
            local_ep->cut_pierce_height = cutData.THC_PIERCE_HGT;
            local_ep->cut_speed = cutData.TRAVEL_SPEED;
            local_ep->cut_height = cutData.THC_PROCESS_HGT;
            local_ep->cut_pierce_delay = cutData.THC_PIERCE_TIME;
            local_ep->cut_kerf = cutData.KERF;
            local_ep->cut_transfer_height = cutData.THC_TRANSFER_HGT;

            // Mark Data:
            local_ep->mark_gas_combo = (int)(markData.GAS_COMBO);
            local_ep->mark_plasma_gas_psi = markData.PLASMA_PRESSURE;
            local_ep->mark_shield_gas_psi = markData.SHIELD_PRESSURE;
            local_ep->mark_arc_volts = markData.THC_ARC_VOLTS;
            local_ep->mark_pierce_height = markData.THC_PIERCE_HGT;
            local_ep->mark_speed = markData.TRAVEL_SPEED;
            local_ep->mark_height = markData.THC_PROCESS_HGT;
            local_ep->mark_pierce_delay = markData.THC_PIERCE_TIME;
            local_ep->mark_kerf = markData.KERF;
            local_ep->mark_transfer_height = markData.THC_TRANSFER_HGT;

        }
    }
}
