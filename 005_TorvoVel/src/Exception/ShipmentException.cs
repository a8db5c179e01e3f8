/*
 * Three separate exception types for shipment handling. One is general and has a factory for a
 * fixed user-facing message, one is for the UI, and one is for asynchronous responses and can
 * carry a guid string.
 */
using System;

namespace TorvoVel.Exception
{
    public class ShipmentException : System.Exception
    {
        public ShipmentException()
        {
            
        }

        public ShipmentException(string message) : base(message)
        {
        }

        /// <summary>
        /// Despite its name it only builds and returns the exception, so callers must throw the
        /// result themselves.
        /// </summary>
        public static ShipmentException ThrowUnsupportedAllegroOneException()
        {
            return new ShipmentException("Obsługa przesyłek przez integrację AllegroOne w torbeTra została wyłączona. Aby nadać przesyłkę, skorzystaj z nowej integracji Wysyłam z Allegro, dostępnej w interfejsie torbeTra v2. Sprawdź ustawienia swojego konta oraz sposobów dostawy, których używasz. W razie potrzeby dodaj i skonfiguruj integrację, oddzielnie dla każdego z używanych kont Allegro. Szczegóły znajdziesz w dokumentacji torbeTra - https://docs.example/docs/integracje-kurierskie/wysylam-z-allegro/");
        }
    }

    public class ShipmentUIException : System.Exception
    {
        public ShipmentUIException()
        {

        }

        public ShipmentUIException(string message) : base(message)
        {

        }
    }

    public class ShipmentAsyncResponseException : System.Exception
    {
        public ShipmentAsyncResponseException()
        {

        }
        
        public ShipmentAsyncResponseException(string message) : base(message)
        {
        }

        /// <summary>
        /// The guid is kept only as text; constructors without it leave Guid null.
        /// </summary>
        public ShipmentAsyncResponseException(string message, string guid)
            : base(message)
        {
            Guid = guid;
        }
    
        public ShipmentAsyncResponseException(string message, string guid, System.Exception innerException) 
            : base(message, innerException)
        {
            Guid = guid;
        }
    
        /// <summary>
        /// Read-only, so only the constructors above can set it.
        /// </summary>
        public string Guid { get; }
    }
}   
