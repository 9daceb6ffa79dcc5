/*
 * Runs queued gas purges one at a time on a background task. Callers queue PurgeEvent items with
 * EnQueue. The loop started by the constructor takes them only when four torches report the ready
 * state. It ORs each event's channels into HavePurged and hands channel and time to the
 * PurgeGasChannel callback, then pauses before taking the next.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

using TelbeRix;

namespace CLClient
{
    class PurgeEvent
    {
        /// <summary>
        /// The Gas Channel(s) to be purged
        /// </summary>
        internal PurgingTypes Opcode { get; set; } = PurgingTypes.CMD_MSK;

        /// <summary>
        /// The purge time.
        /// </summary>
        internal uint Time { get; set; } = 0;

        public PurgeEvent()
        {

        }
    }

    class PurgeManager
    {
        /// <summary>
        /// Cancelling stops the loop. The token is checked only at the top of each pass, so a pass
        /// already waiting finishes its delays first.
        /// </summary>
        public CancellationTokenSource cts;
        public TaskScheduler ts;
        private Task worker = null;
        private object taskWorker;
        internal ConcurrentQueue<PurgeEvent> Queue { get; set; }
        internal Predicate<uint>? PurgeGasChannel = null;
        internal Predicate<Byte>? CoolantPumpActivate = null;
        AModel model;

        public PurgeManager(AModel model)
        {
            this.model = model;
            Queue = new ConcurrentQueue<PurgeEvent>();
            cts = new CancellationTokenSource();
            ts = TaskScheduler.Default;
            if (worker == null)
            {
                // StartNew with an async lambda returns a task of a task; Unwrap yields the task
                // for the whole loop, so worker completes only when the loop ends.
                worker = Task.Factory.StartNew(() => threadDoWork(this), cts.Token, TaskCreationOptions.LongRunning, ts).Unwrap();
            }
            else
            {
                throw new Exception("CutLinc> can not create interfaceTask, not null.");
            }
        }

        /// <summary>
        /// Starts at 65535; the loop only ever ORs channel bits into this value.
        /// </summary>
        public uint HavePurged { get; set; } = 65535;

        public void EnQueue(PurgeEvent pe)
        {
            Queue.Enqueue(pe);
        }

        /// <summary>
        /// Runs until cancelled.  Once a second it checks whether four torches report the ready state;
        /// if so, it takes the next queued purge event, records its channels in HavePurged, passes the
        /// channels and time to PurgeGasChannel and then waits three seconds.
        ///</summary>
        ///<param name="e">The owning PurgeManager.</param>
        private async Task threadDoWork(Object e)
        {
            PurgeManager pm = (PurgeManager)e;
            PurgeEvent pe = new PurgeEvent();
            QuickLink ql = new QuickLink();
            int ReadyCounter = 0;

            while (!pm.cts.Token.IsCancellationRequested)
            {
                ReadyCounter = 0;
                if (pm.model.TorchArray != null)
                {
                    await Task.Delay(1000);
                    foreach (TorchData torch in pm.model.TorchArray)
                    {
                        if ((UInt32)torch.DictQuickLinks[ql.GetKey(PALOBJECTS.FLGC, 68)].Data == 0)
                        {
                            if ((UInt32)torch.DictQuickLinks[ql.GetKey(PALOBJECTS.FLGC, 68)].Data == 0)
                            {
                                ReadyCounter++;
                            }
                        }
                    }
                    // Exactly four torches must be ready; any other count skips the queue for this
                    // pass.
                    if (ReadyCounter == 4)
                    {
                        if (Queue.Count > 0)
                        {
                            if (Queue.TryDequeue(out pe))
                            {
                                HavePurged = HavePurged | (uint)pe.Opcode;
                                // Opcode and time are ORed into one word, so the receiver can
                                // separate them only if the time uses bits the opcode leaves
                                // clear. With a null callback the event is still dequeued and
                                // recorded.
                                if (PurgeGasChannel != null)
                                    PurgeGasChannel((uint)pe.Opcode | pe.Time);

                                await Task.Delay(3000);
                            }
                        }
                    }
                }
            }
        }
    }
}
