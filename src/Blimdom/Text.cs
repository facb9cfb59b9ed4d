/*
 * Holds id-to-string tables for text keys, colours, three tile layers, objects, components and NPC
 * lines. Each table has a lookup method that returns a fixed fallback string when the id is
 * missing, instead of throwing. The tables start empty, and TextEnGb fills them in its
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Game {
    internal class Text : Object {
        public Dictionary<byte, string> components = new Dictionary<byte, string>();
        public Dictionary<short, string> colour   = new Dictionary<short, string>();
        public Dictionary<short, string> groundTiles   = new Dictionary<short, string>();
        public Dictionary<short, string> onTiles   = new Dictionary<short, string>();
        public Dictionary<short, string> airTiles   = new Dictionary<short, string>();
        public Dictionary<short, string> objects   = new Dictionary<short, string>();
        public Dictionary<int, string> npcChatter    = new Dictionary<int, string>();
        /// <summary>
        /// Keyed by string. A null key makes TryGetValue throw ArgumentNullException rather than
        /// return the fallback.
        /// </summary>
        public Dictionary<string, string> text   = new Dictionary<string, string>();

        public string GetText(string key) {
            string value;
            if (text.TryGetValue(key, out value)) {
                return value;
            }
            // A missing key comes back wrapped so the gap shows on screen. For example,
            // GetText("foo") returns "TEXT(foo)".
            return "TEXT(" + key + ")";
        }

        public string GetColourName(short key) {
            string value;
            if (colour.TryGetValue(key, out value)) {
                return value;
            }
            // A missing colour id falls back to the same name TextEnGb gives id 16.
            return "Transparent";
        }

        public string GetGroundTileName(short key) {
            string value;
            if (groundTiles.TryGetValue(key, out value)) {
                return value;
            }
            return "Unknown";
        }

        public string GetOnTileName(short key) {
            string value;
            if (onTiles.TryGetValue(key, out value)) {
                return value;
            }
            return "Unknown";
        }

        public string GetAirTileName(short key) {
            string value;
            if (airTiles.TryGetValue(key, out value)) {
                return value;
            }
            return "Unknown";
        }

        public string GetObjectName(short key) {
            string value;
            if (objects.TryGetValue(key, out value)) {
                return value;
            }
            return "Unknown";
        }

        public string GetComponentName(byte key) {
            string value;
            if (components.TryGetValue(key, out value)) {
                return value;
            }
            // Unknown component ids, including 0, which TextEnGb leaves out, read as an empty
            // slot.
            return "Empty slot";
        }

        public string GetNpcChatter(int key) {
            string value;
            if (this.npcChatter.TryGetValue(key, out value)) {
                return value;
            }
            return "I AM ERROR";
        }
    }
}
