// Stand-in for DirectShowLib (and Windows DirectShow behind it): the Sample Grabber and the
// Smart Tee, in-place filters that hand each sample on. The grabber takes the video type set on
// it, calls its callback's BufferCB with each sample on the streaming thread, keeps a copy of the
// last one when asked to buffer, and passes the sample on through its output pin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public class SampleGrabber : Filter, ISampleGrabber
    {
        private readonly Pin input, output;
        private Guid majorType, subType;
        private ISampleGrabberCB callback;
        private bool buffering;
        private byte[] lastSample;

        public SampleGrabber()
        {
            input = new Pin(this, "Input", PinDirection.Input, Guid.Empty);
            output = new Pin(this, "Output", PinDirection.Output, Guid.Empty);
        }

        internal override bool Accepts(Pin pin, VideoFormat format)
        {
            return (majorType == Guid.Empty || majorType == MediaType.Video) && (subType == Guid.Empty || subType == format.SubType);
        }

        internal override IEnumerable<VideoFormat> Offers(Pin pin)
        {
            return input.Format != null ? new[] { input.Format } : Enumerable.Empty<VideoFormat>();
        }

        internal override void Receive(Pin pin, double time, IntPtr buffer, int length)
        {
            if (buffering)
            {
                byte[] copy = lastSample != null && lastSample.Length == length ? lastSample : new byte[length];
                Marshal.Copy(buffer, copy, 0, length);
                lastSample = copy;
            }
            ISampleGrabberCB cb = callback;
            if (cb != null)
            {
                cb.BufferCB(time, buffer, length);
            }
            output.Deliver(time, buffer, length);
        }

        /// <summary>The type the input takes: major type and subtype (Guid.Empty = any).</summary>
        public int SetMediaType(AMMediaType pType)
        {
            if (pType == null)
            {
                return DsError.E_POINTER;
            }
            majorType = pType.majorType;
            subType = pType.subType;
            return 0;
        }

        public int GetConnectedMediaType(AMMediaType pType)
        {
            if (input.Format == null)
            {
                return DsError.VFW_E_NOT_CONNECTED;
            }
            input.Format.Fill(pType);
            return 0;
        }

        public int SetBufferSamples(bool BufferThem)
        {
            buffering = BufferThem;
            lastSample = null;
            return 0;
        }

        /// <summary>With a null buffer, the size of the last sample; otherwise a copy of it.</summary>
        public int GetCurrentBuffer(ref int pBufferSize, IntPtr pBuffer)
        {
            byte[] sample = lastSample;
            if (!buffering)
            {
                return DsError.E_INVALIDARG;
            }
            if (sample == null)
            {
                return DsError.VFW_E_WRONG_STATE;
            }
            if (pBuffer != IntPtr.Zero)
            {
                if (pBufferSize < sample.Length)
                {
                    return DsError.E_INVALIDARG;
                }
                Marshal.Copy(sample, 0, pBuffer, sample.Length);
            }
            pBufferSize = sample.Length;
            return 0;
        }

        /// <summary>Only BufferCB (1) is offered.</summary>
        public int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback)
        {
            if (WhichMethodToCallback != 1)
            {
                return DsError.E_NOTIMPL;
            }
            callback = pCallback;
            return 0;
        }
    }

    /// <summary>Gives each sample from its input to both its "Capture" and "Preview" outputs.</summary>
    public class SmartTee : Filter
    {
        private readonly Pin input;

        public SmartTee()
        {
            input = new Pin(this, "Input", PinDirection.Input, Guid.Empty);
            new Pin(this, "Capture", PinDirection.Output, PinCategory.Capture);
            new Pin(this, "Preview", PinDirection.Output, PinCategory.Preview);
        }

        internal override bool Accepts(Pin pin, VideoFormat format)
        {
            return true;
        }

        internal override IEnumerable<VideoFormat> Offers(Pin pin)
        {
            return input.Format != null ? new[] { input.Format } : Enumerable.Empty<VideoFormat>();
        }

        internal override void Receive(Pin pin, double time, IntPtr buffer, int length)
        {
            foreach (Pin p in Pins.Where(p => p.Direction == PinDirection.Output))
            {
                p.Deliver(time, buffer, length);
            }
        }
    }
}
