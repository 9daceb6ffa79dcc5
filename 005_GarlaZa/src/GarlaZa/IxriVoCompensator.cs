/*
 * Decodes a byte stream framed by 0x7E flags with 0x7D escapes, one byte per DecodeEnvelop call.
 * Each complete frame's unescaped payload is copied into rawFrames and NewFrameAction is raised.
 * OctetStuffing applies the matching escaping to outgoing bytes. Errors are stored in RtError,
 * passed to ErrorAction, and discard the partial frame.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System;

namespace GarlaZa
{
    public class IxriVoCompensator
    {
        public RT_FRAMING RtError;

        protected Action<RT_FRAMING> ErrorAction;
        protected Action NewFrameAction;

        List<byte> Frame = new List<byte>();
        byte FrameState;
        int FrameLength;
        bool Found7D;

        private byte[] SwtOpRand = { 0x5e, 0x5d };

        private const byte SofEof = 0x7e;
        private const byte SwtOpCode = 0x7d;

        public ConcurrentQueue<List<byte>> rawFrames = new ConcurrentQueue<List<byte>>();
        /// <summary>
        /// Escapes one byte into fs: 0x7D becomes 7D 5D, 0x7E becomes 7D 5E, any other byte is
        /// copied; the caller adds the surrounding flags.
        /// </summary>
        public void OctetStuffing(ref List<byte> fs, byte data)
        {
            switch (data)
            {
                case SwtOpCode:
                    fs.Add(SwtOpCode);
                    fs.Add(0x5d);
                    break;
                case SofEof:
                    fs.Add(SwtOpCode);
                    fs.Add(0x5e);
                    break;
                default:
                    fs.Add(data);
                    break;
            }
        }

        private void StartFrame()
        {
            Frame.Clear();
            FrameLength = 0;
        }



        private void FrameAdd(byte data)
        {
            Frame.Add(data);
            FrameLength++;
        }

        private void QueueFrame()
        {
            // Enqueues a copy, because Frame is cleared right after this call.
            rawFrames.Enqueue(new List<byte>(Frame));
            NewFrameAction?.Invoke();
        }

        bool DecodeEnvelop(byte data)
        {
            // The byte after an escape must be 5E or 5D. Anything else discards the partial frame
            // but leaves FrameState at 1, so the following bytes fill a fresh frame without a new
            // opening flag.
            if (Found7D)
            {
                if (data == SwtOpRand[0])
                {
                    FrameAdd(SofEof);
                }
                else if (data == SwtOpRand[1])
                {
                    FrameAdd(SwtOpCode);
                }
                else
                {
                    RtError = RT_FRAMING.RT_BYTE_STUFF;
                    ErrorAction?.Invoke(RT_FRAMING.RT_BYTE_STUFF);
                    StartFrame();
                }
                Found7D = false;
            }
            else
            {
                if (data == SofEof)
                {
                    // A flag in state 0 opens a frame; in state 1 it closes the frame and returns
                    // to state 0. Frames of 2 bytes or fewer are dropped: in 7E a b c 7E 7E d 7E,
                    // [a b c] is queued, the next flag reopens, and [d] is dropped as too short.
                    switch (FrameState)
                    {
                        case 0:
                            StartFrame();
                            Found7D = false;
                            FrameState++;
                            break;
                        case 1:
                            if (FrameLength > 2)
                            {
                                QueueFrame();
                            }
                            StartFrame();
                            Found7D = false;
                            FrameState = 0;
                            break;
                        default:
                            RtError = RT_FRAMING.RT_ENVELOP_INFRAME;
                            if (ErrorAction != null) ErrorAction(RT_FRAMING.RT_ENVELOP_INFRAME);
                            FrameState = 0;
                            StartFrame();
                            Found7D = false;
                            break;
                    }
                }
                else
                {
                    // Outside a frame, bytes are ignored, escape bytes included.
                    if (data == SwtOpCode && FrameState == 0x01)
                        Found7D = true;
                    else if (FrameState == 0x01)
                    {
                        FrameAdd(data);
                    }
                }
            }
            return false;
        }
    }
}
