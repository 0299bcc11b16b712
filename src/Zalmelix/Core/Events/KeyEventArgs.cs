using System;
using UnityEngine;

namespace Zalmelix.Core.Events
{
    /// <summary>
    /// A key event of the focused control. A typed character comes with Key None; a key without a
    /// character comes with Character '\0'.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        public KeyEventArgs(KeyCode key, char character)
        {
            Key = key;
            Character = character;
        }

        public KeyCode Key { get; private set; }
        public char Character { get; private set; }
        public bool Consumed { get; set; }

        /// <summary>
        /// True for a printable character or a new line; false for '\0', backspace and the other
        /// control characters.
        /// </summary>
        public bool IsValidCharacter
        {
            get { return Character == '\n' || !char.IsControl(Character); }
        }
    }
}
