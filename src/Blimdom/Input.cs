/*
 * Turns console key presses into latched boolean flags and, in typing mode, into edits of a shared
 * text buffer. Start reads keys forever without echo, stores the Ctrl modifier in ctrlDown and
 * passes each key's code and character to Feed. Feed sets the matching flags. When
 * ProgramState.typing is false it also maps codes 65, 68, 87 and 83 onto the arrow flags. While
 * typing, it appends to or deletes from ProgramState.typedString and then clears the command
 * flags. Flags stay true until Reset or ResetMin clears them, and GetAnyKey reports whether any of
 * them is set.
 */
using System;

namespace Game {
    internal class Input : object {
        /// <summary>
        /// Each flag is set to true by Feed and stays true until Reset or ResetMin clears it, so
        /// one press is seen by every reader until the flags are cleared.
        /// </summary>
        public bool upKey;
        public bool downKey;
        public bool leftKey;
        public bool rightKey;
        public bool plusKey;
        public bool minusKey;
        public bool enterKey;
        public bool backSpaceKey;
        public bool spaceKey;
        public bool escapeKey;
        public bool gravKey;
        public bool aKey;
        public bool bKey;
        public bool cKey;
        public bool dKey;
        public bool eKey;
        public bool fKey;
        public bool gKey;
        public bool hKey;
        public bool iKey;
        public bool jKey;
        public bool kKey;
        public bool lKey;
        public bool mKey;
        public bool nKey;
        public bool oKey;
        public bool pKey;
        public bool qKey;
        public bool rKey;
        public bool sKey;
        public bool tKey;
        public bool uKey;
        public bool vKey;
        public bool wKey;
        public bool xKey;
        public bool yKey;
        public bool zKey;
        public bool ctrlUpKey;
        public bool ctrlDownKey;
        public bool oneKey;
        public bool twoKey;
        public bool threeKey;
        public bool fourKey;
        public bool fiveKey;
        public bool sixKey;
        public bool sevenKey;
        public bool eightKey;
        public bool nineKey;
        public bool zeroKey;
        public bool f1Key;
        public bool f2Key;
        public bool f3Key;
        /// <summary>
        /// Start sets this from the Ctrl modifier of the most recent key, and Feed reads it.
        /// Neither Reset nor ResetMin clears it, so code that calls Feed directly must set it
        /// first.
        /// </summary>
        public bool ctrlDown;
        /// <summary>
        /// Holds the character of the last key whose code is not in Feed's excluded list (8, 13,
        /// 27, 37 to 40, 223, 229). It is never cleared, so it keeps its old value across excluded
        /// keys.
        /// </summary>
        public char typedKey;

        public void Start() {
            // The loop has no exit, so Start never returns.
            while (true) {
                // ReadKey(true) blocks until a key is pressed and does not echo it to the console.
                ConsoleKeyInfo inputChar = Console.ReadKey(true);
                // HasFlag tests only Control, so Ctrl is recorded whether or not Shift or Alt are
                // also held.
                ctrlDown = (inputChar.Modifiers).HasFlag(ConsoleModifiers.Control);
                Feed((int)inputChar.Key, inputChar.KeyChar);
            }
        }

        /// <summary>
        /// Handles one key in three switches run in order, and several codes appear in more than
        /// one of them. The first switch updates typedKey, the second handles codes 10 and 127, and
        /// the third sets the per-key flags. A final typing step edits ProgramState.typedString.
        /// </summary>
        public void Feed(int characterCode, char character) {
            switch (characterCode) {
                case 8:
                case 13:
                case 27:
                case 37:
                case 38:
                case 39:
                case 40:
                case 223:
                case 229:
                    break;
                default:
                    typedKey = character;
                    break;
            }
            // Codes 10 and 127 appear only in this switch, so enterKey can also come from 10 and
            // backSpaceKey from 127. Code 13 sets enterKey again in the third switch, which leaves
            // the result unchanged.
            switch (characterCode) {
                case 13:
                case 10:
                    enterKey = true;
                    break;
                case 127:
                    backSpaceKey = true;
                    break;
                default:
                    break;
            }
            switch (characterCode) {
                case 112:
                    f1Key = true;
                    break;
                case 113:
                    f2Key = true;
                    break;
                case 114:
                    f3Key = true;
                    break;
                case 223:
                    gravKey = true;
                    break;
                // With Ctrl held, code 38 sets ctrlUpKey instead of upKey. Code 87 does the same
                // below, so both keys give the same flag under Ctrl.
                case 38:
                    if (ctrlDown) {
                        ctrlUpKey = true;
                    } else {
                        upKey = true;
                    }
                    break;
                case 40:
                    if (ctrlDown) {
                        ctrlDownKey = true;
                    } else {
                        downKey = true;
                    }
                    break;
                case 37:
                    leftKey = true;
                    break;
                case 39:
                    rightKey = true;
                    break;
                // Each digit has two codes that set the same flag, one in 48 to 57 and one in 96
                // to 105. For example, both 49 and 97 set oneKey.
                case 49:
                case 97:
                    oneKey = true;
                    break;
                case 50:
                case 98:
                    twoKey = true;
                    break;
                case 51:
                case 99:
                    threeKey = true;
                    break;
                case 52:
                case 100:
                    fourKey = true;
                    break;
                case 53:
                case 101:
                    fiveKey = true;
                    break;
                case 54:
                case 102:
                    sixKey = true;
                    break;
                case 55:
                case 103:
                    sevenKey = true;
                    break;
                case 56:
                case 104:
                    eightKey = true;
                    break;
                case 57:
                case 105:
                    nineKey = true;
                    break;
                case 48:
                case 96:
                    zeroKey = true;
                    break;
                // When not typing, code 65 also sets leftKey and so acts like the left arrow. aKey
                // is set either way.
                case 65:
                    if (!ProgramState.typing) {
                        leftKey = true;
                    }
                    aKey = true;
                    break;
                case 66:
                    bKey = true;
                    break;
                case 67:
                    cKey = true;
                    break;
                case 68:
                    if (!ProgramState.typing) {
                        rightKey = true;
                    }
                    dKey = true;
                    break;
                case 69:
                    eKey = true;
                    break;
                case 70:
                    fKey = true;
                    break;
                case 71:
                    gKey = true;
                    break;
                case 72:
                    hKey = true;
                    break;
                case 73:
                    iKey = true;
                    break;
                case 74:
                    jKey = true;
                    break;
                case 75:
                    kKey = true;
                    break;
                case 76:
                    lKey = true;
                    break;
                case 77:
                    mKey = true;
                    break;
                case 78:
                    nKey = true;
                    break;
                case 79:
                    oKey = true;
                    break;
                case 80:
                    pKey = true;
                    break;
                case 81:
                    qKey = true;
                    break;
                case 82:
                    rKey = true;
                    break;
                // Ctrl with code 83 sets only ctrlDownKey, leaving sKey and downKey false. Without
                // Ctrl, sKey is always set, and downKey is added only when not typing.
                case 83:
                    if (ctrlDown) {
                        ctrlDownKey = true;
                    } else {
                        if (!ProgramState.typing) {
                            downKey = true;
                        }
                        sKey = true;
                    }
                    break;
                case 84:
                    tKey = true;
                    break;
                case 85:
                    uKey = true;
                    break;
                case 86:
                    vKey = true;
                    break;
                case 87:
                    if (ctrlDown) {
                        ctrlUpKey = true;
                    } else {
                        if (!ProgramState.typing) {
                            upKey = true;
                        }
                        wKey = true;
                    }
                    break;
                case 88:
                    xKey = true;
                    break;
                case 89:
                    yKey = true;
                    break;
                case 90:
                    zKey = true;
                    break;
                // Code 229 sets enterKey here even though it was kept out of the typedKey update
                // above.
                case 13:
                case 229:
                    enterKey = true;
                    break;
                case 8:
                    backSpaceKey = true;
                    break;
                case 107:
                case 187:
                    plusKey = true;
                    break;
                case 109:
                case 189:
                    minusKey = true;
                    break;
                case 32:
                    spaceKey = true;
                    break;
                case 27:
                    escapeKey = true;
                    break;
            }
            // The edit runs only while typing and when the character is not (char)9786. Codes 10
            // and 13 skip the edit. In every case ResetMin then clears the letter, digit, space,
            // plus, minus, backspace and Ctrl-arrow flags, so typed characters are not also read
            // as commands. Arrows, Enter, Escape, gravKey and F1 to F3 stay set.
            if (ProgramState.typing && character != (char)9786) {
                if (characterCode != 10 && characterCode != 13) {
                    // Codes 127 and 8 both remove the last character, and only when the string is
                    // non-empty, so deleting from an empty string does nothing.
                    if (characterCode == 127) {
                        if (ProgramState.typedString.Length > 0) {
                            ProgramState.typedString = ProgramState.typedString.Substring(0, ProgramState.typedString.Length - 1);
                        }
                    } else {
                        switch (characterCode) {
                            case 8:
                                if (ProgramState.typedString.Length > 0) {
                                    ProgramState.typedString = ProgramState.typedString.Substring(0, ProgramState.typedString.Length - 1);
                                }
                                break;
                            case 13:
                            case 27:
                            case 37:
                            case 38:
                            case 39:
                            case 40:
                            case 223:
                            case 229:
                                break;
                            default:
                                // typedKey here always comes from this call, because every code
                                // that skipped the typedKey update is caught by the cases above.
                                // Only letters and spaces are appended, and only while the length
                                // is under 128, so the string stops at 128 characters. A digit key
                                // sets its flag but adds nothing to the string.
                                if (ProgramState.typedString.Length < 128 && (char.IsLetter(typedKey) || typedKey == ' ')) {
                                    ProgramState.typedString += typedKey.ToString();
                                }
                                break;
                        }
                    }
                }
                ResetMin();
            }
        }

        /// <summary>
        /// True when any flag Feed can set is true. ctrlDown is not included, so holding Ctrl alone
        /// does not count.
        /// </summary>
        public bool GetAnyKey() {
            return upKey || downKey || leftKey || rightKey
                || plusKey || minusKey || enterKey || backSpaceKey
                || spaceKey || escapeKey || gravKey
                || aKey || bKey || cKey || dKey || eKey || fKey
                || gKey || hKey || iKey || jKey || kKey || lKey
                || mKey || nKey || oKey || pKey || qKey || rKey
                || sKey || tKey || uKey || vKey || wKey || xKey || yKey || zKey
                || ctrlUpKey || ctrlDownKey
                || oneKey || twoKey || threeKey || fourKey || fiveKey
                || sixKey || sevenKey || eightKey || nineKey || zeroKey
                || f1Key || f2Key || f3Key;
        }

        /// <summary>
        /// Clears all letter and digit flags, plus, minus, space, backspace and both Ctrl-arrow
        /// flags. It leaves the arrow, Enter, Escape, gravKey and F1 to F3 flags as they are.
        /// </summary>
        private void ResetMin() {
            this.dKey = (this.nineKey = false);
            this.aKey = (this.eightKey = false);
            this.sevenKey = false;
            this.ctrlUpKey = (this.ctrlDownKey = false);
            this.zeroKey = (this.sixKey = false);
            this.fiveKey = false;
            this.sKey = (this.fourKey = false);
            this.threeKey = false;
            this.wKey = (this.twoKey = false);
            this.oneKey = false;
            this.zKey = false;
            this.yKey = false;
            this.xKey = false;
            this.spaceKey = (this.vKey = false);
            this.tKey = (this.backSpaceKey = false);
            this.uKey = false;
            this.rKey = (this.plusKey = (this.qKey = false));
            this.pKey = false;
            this.oKey = false;
            this.nKey = false;
            this.minusKey = (this.mKey = (this.iKey = false));
            this.lKey = false;
            this.gKey = (this.bKey = (this.jKey = false));
            this.hKey = (this.cKey = (this.kKey = false));
            this.fKey = false;
            this.eKey = false;
        }

        /// <summary>
        /// Clears every flag that GetAnyKey reads, so GetAnyKey returns false right after this.
        /// ctrlDown and typedKey are kept.
        /// </summary>
        public void Reset() {
            this.ResetMin();
            this.upKey = (this.downKey = (this.leftKey = (this.rightKey = (this.enterKey = (this.escapeKey = (this.f1Key = (this.f2Key = (this.f3Key = false))))))));
            this.gravKey = false;
        }
    }
}
