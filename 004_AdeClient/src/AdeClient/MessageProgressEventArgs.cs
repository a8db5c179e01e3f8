#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;

namespace AdeClient
{
    /// <summary>
    /// Obiekt przechowywujący informacje udostępniane w zdarzeniu służącym do śledzenia przetwarzania wiadomości.
    /// <seealso cref="IWebserviceAdeClient.PacketProcessingProgress">IWebserviceAdeClient Interface</seealso>
    /// </summary>
    [Guid("87743227-4D08-3297-8C91-F851D4B85201")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMessageProgressEventArgs))]
    public class MessageProgressEventArgs : IMessageProgressEventArgs
    {
        /// <summary>
        /// Percentage of the transfer completed. It is stored as given, with no clamping to the 0
        /// to 100 range.
        /// </summary>
        int _ppm;
        /// <summary>
        /// Keeps the transfer direction so one event can report both sending and receiving.
        /// </summary>
        Direction _SubmitReceive;

        /// <summary>Konstruktor <see cref="MessageProgressEventArgs">MessageProgressEventArgs</see>
        /// </summary>
        public MessageProgressEventArgs()
        {
            // The parameterless constructor leaves TransmissionType at the first Direction value,
            // its default.
            _ppm = 0;
        }
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="ppm">
        /// Procent realizacji zadania.
        /// </param>
        /// <param name="tt">
        /// <see cref="IMessageProgressEventArgs">IWebserviceAdeClient Interface</see>
        /// </param>
        public MessageProgressEventArgs(int ppm, Direction tt)
        {
            _ppm = ppm;
            _SubmitReceive = tt;
        }

        /// <summary>
        /// Procent w jakim została zrealizowana wysyłka/pobranie.
        /// </summary>
        [DispId(1)]
        public int Ppm
        {
            get
            {
                return _ppm;
            }
            set
            {
                _ppm = value;
            }
        }

        /// <summary>
        /// Określa czy dokonywana jest transmisja w górę czy na dół.
        /// </summary>
        [DispId(2)]
        public Direction TransmissionType
        {
            get
            {
                return _SubmitReceive;
            }

            set
            {
                _SubmitReceive = value;
            }
        }
#pragma warning restore 1591
    }
}
