// Stand-in for iFruitAddon2, the in-game phone library.
using System;
using System.Collections.Generic;

namespace iFruitAddon2
{
    public enum ContactIcon
    {
        Lester
    }

    public class iFruitContact
    {
        public iFruitContact(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ContactIcon Icon { get; set; }

        public event Action<iFruitContact> Answered;

        internal void Answer()
        {
            Answered?.Invoke(this);
        }
    }

    public class CustomiFruit
    {
        private static string dialled;

        public List<iFruitContact> Contacts { get; } = new List<iFruitContact>();

        // The player dials a contact; it answers at the phone's next Update.
        public static void Call(string name)
        {
            dialled = name;
        }

        public void Update()
        {
            iFruitContact contact = Contacts.Find(c => c.Name == dialled);
            if (contact != null)
            {
                dialled = null;
                contact.Answer();
            }
        }

        /// <summary>
        /// Only prints; the real Close shuts the phone after the delay.
        /// </summary>
        public void Close(int delay)
        {
            Console.WriteLine("Call ended.");
        }
    }
}
