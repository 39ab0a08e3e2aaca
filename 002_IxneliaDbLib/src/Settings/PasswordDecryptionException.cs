using System;

namespace IxneliaDbLib.Settings
{
    /// <summary>
    ///     Exception für Fehler beim Entschlüsseln eines Passworts aus der Software IxneliaSetup
    /// </summary>
    public class PasswordDecryptionException : Exception
    {
        /// <summary>Initialisiert eine neue Instanz der Klasse <see cref="PasswordDecryptionException"/>.</summary>
        /// <param name="message">Nachricht, die die Ausnahme beschreibt.</param>
        /// <param name="innerException">Ausnahme, die Ursache der aktuellen Ausnahme ist.</param>
        public PasswordDecryptionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
