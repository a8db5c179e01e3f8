/*
 * Holds a key server and a key number, either given directly or parsed from one combined string by
 * FromString.
 */
using System;

namespace Optima.Common.View.Login {
    public class HaspKey {
        private readonly string keyServer;
        private readonly string keyNumber;

        public HaspKey(string keyServer, string keyNumber) {
            this.keyServer = keyServer;
            this.keyNumber = keyNumber;

        }

        public string KeyServer {
            get { return this.keyServer; }
        }

        public string KeyNumber {
            get { return this.keyNumber; }
        }

        public static HaspKey FromString(string fullKey) {
            // Splitting on "::" turns "srv::42::x" into server "srv" and number "42", and later
            // segments are dropped; a string without "::" leaves the number null.
            var split = fullKey.Split(new string[] { "::" }, StringSplitOptions.None);

            var keyServer = split[0];
            var keyNumber = split.Length > 1 ? split[1] : null;

            return new HaspKey(keyServer, keyNumber);
        }
    }
}
