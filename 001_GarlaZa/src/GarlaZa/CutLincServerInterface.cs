/*
 * Declares the contract for a server component. By their signatures, its members start and stop a
 * listener on an IP address and port, hold lists of connections and client definitions, register
 * callbacks for PAL products, new connections, log text and client closing, and send typed PAL
 * data through two sets of overloads.
 */
using System;

namespace GarlaZa
{
public interface CutLincServerInterface
    {
        System.Collections.Generic.List<CutLincConnection> Connections { get; set; }
        System.Collections.Generic.List<CLSystemNetworkDefinition.CLDClientDefinition> ListOfClientDefinitions { get; set; }

        /// <summary>
        /// The address and port are passed separately, and log text goes to the supplied callback;
        /// the bool result is the only success signal in the signature.
        /// </summary>
        bool StartListner(string ip, int port, Action<string> ListenLog);
        bool StopListener();
        bool RegisterPALAction(Action<NordaRel.AbstractPALProduct> ActionHandler);
        void RegisterNewCutLincConnection(Action<CutLincConnection> NewConnection);
        void RegisterOnServiceLog(Action<string, ZalteNex.VerL> onServerLog);
         void RegisterClientCloseAction(Action<NordaRel.AbstractPALProduct> ActionClientCLoseHandler);
        /// <summary>
        /// ForwardTo and ForwardToHmiBm each have one overload per element type, from byte through
        /// double. The compiler picks the overload from the AbstractPalData type argument, so
        /// adding an element type means adding it to both sets.
        /// </summary>
        void ForwardTo(NordaRel.AbstractPalData<byte> data);
        void ForwardTo(NordaRel.AbstractPalData<sbyte> data);
        void ForwardTo(NordaRel.AbstractPalData<ushort> data);
        void ForwardTo(NordaRel.AbstractPalData<short> data);
        void ForwardTo(NordaRel.AbstractPalData<uint> data);
        void ForwardTo(NordaRel.AbstractPalData<int> data);
        void ForwardTo(NordaRel.AbstractPalData<ulong> data);
        void ForwardTo(NordaRel.AbstractPalData<long> data);
        void ForwardTo(NordaRel.AbstractPalData<float> data);
        void ForwardTo(NordaRel.AbstractPalData<double> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<byte> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<sbyte> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<ushort> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<short> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<uint> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<int> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<ulong> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<long> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<float> data);
        void ForwardToHmiBm(NordaRel.AbstractPalData<double> data);
        string CurrentJobToStream { get; set; }

        
    }

}
