/*
 * Implements byte-stuffed framing: 0x7E opens and closes a frame, and 0x7E or 0x7D inside a frame
 * is sent as 0x7D followed by the byte minus 0x20. OctetStuffing encodes one byte for sending.
 * DecodeEnvelop takes received bytes one at a time, builds the current frame in Frame, and on the
 * closing delimiter copies it into rawFrames and raises NewFrameAction. Framing errors set
 * RtError, raise ErrorAction and discard the partial frame.
 */
using ZalteNex;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace GarlaZa
{
    public class CutLincCompensator
    {
        public RT_FRAMING RtError;
        protected Action<RT_FRAMING> ErrorAction;
        protected Action NewFrameAction;

        /////////////////////////
        /////Helpers/////
        /////////////////////////
        const Byte SofEof = 0x7E;
        const Byte SwtOpCode = 0x7D;
        //These make up full and complete CLBinFrames and CLFileFrames 
        byte FrameState = 0;
        /// <summary>
        /// Holds the unstuffed bytes of the frame being decoded; it is reused across frames and
        /// cleared by StartFrame.
        /// </summary>
        List<Byte> Frame = new List<Byte>();
        int FrameLength = 0;
        bool Found7D = false;  //7D special switch used to handle many different operational modes.
        byte[] SwtOpRand = new byte[] { 0x5E, 0x5D };   //5E -> 7E if pair found; 5D -> 7D 
        /////////////////////////
        /////Helpers/////
        /////////////////////////

       
        /// Listener transports Clients or AwFW (i.e. Tx and Rx Compensation may be equal at times)
        public ConcurrentQueue<List<Byte>> rawFrames = new ConcurrentQueue<List<Byte>>();

        /// <summary>
        /// Examples: 0x7E is written as 7D 5E, 0x7D as 7D 5D, and any other byte unchanged. Frame
        /// delimiters are not added here.
        /// </summary>
        public void OctetStuffing(ref List<Byte> fs, Byte data)
        {
            switch (data)
            {
                case SofEof:
                    fs.Add(SwtOpCode);
                    fs.Add(0x5E);
                    break;
                case SwtOpCode:
                    fs.Add(SwtOpCode);
                    fs.Add(0x5D);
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

        private void FrameAdd(Byte data)
        {
            Frame.Add(data);
            FrameLength++;
        }

        private void QueueFrame()
        {
            // Enqueues a copy so that Frame can be cleared and reused for the next frame without
            // changing the queued one.
            rawFrames.Enqueue(new List<Byte>(Frame));
            NewFrameAction?.Invoke();
        }

        private bool DecodeEnvelop(Byte data)
        {
            // An escape is pending, so this byte must be 0x5E or 0x5D. Anything else reports
            // RT_BYTE_STUFF and drops the partial frame, but FrameState stays 1, so the bytes that
            // follow start filling a new frame.
            if (Found7D)
            {
                if (data == SwtOpRand[0])
                {
                    FrameAdd((byte)(SwtOpRand[0] + 0x20));
                }
                else if (data == SwtOpRand[1])
                {
                    FrameAdd((byte)(SwtOpRand[1] + 0x20));
                }
                else
                {
                    RtError = RT_FRAMING.RT_BYTE_STUFF;
                    ErrorAction?.Invoke(RT_FRAMING.RT_BYTE_STUFF);
                    //clear and resume
                    StartFrame();
                }
                Found7D = false;
            }
            else if (data == SofEof)
            {
                // FrameState 0 means waiting for an opening delimiter and 1 means inside a frame.
                switch (FrameState)
                {
                    case 0:
                        StartFrame();
                        Found7D = false;
                        FrameState++;
                        break;
                    case 1:
                        // Frames of two bytes or fewer after unstuffing are dropped without an
                        // error. Because this returns to state 0, the next frame needs its own
                        // opening 0x7E.
                        if (FrameLength > 2) //1 == envelop
                        {
                            QueueFrame();
                        }
                        //clear and resume
                        StartFrame();
                        Found7D = false;
                        FrameState = 0;
                        break;
                    default:
                        RtError = RT_FRAMING.RT_ENVELOP_INFRAME;
                        ErrorAction?.Invoke(RT_FRAMING.RT_ENVELOP_INFRAME);
                        FrameState = 0;
                        StartFrame();
                        Found7D = false;
                        break;
                }
            }
            else if ((data == SwtOpCode) && (FrameState == 1))
            {
                Found7D = true;
            }
            else
            {
                // Bytes received between frames are discarded.
                if (FrameState == 1)
                    FrameAdd(data);
            }
            // The result is always false; completed frames are delivered only through rawFrames
            // and NewFrameAction.
            return false;
        }
    }
}
