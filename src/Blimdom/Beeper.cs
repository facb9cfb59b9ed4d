/*
 * Queues acknowledge, message and error beeps from any thread and plays them one at a time on
 * whichever thread calls Start, which loops until running is cleared. The ConcurrentQueue is the
 * only state shared between the callers and that loop. The on flag is checked both when a beep is
 * queued and again when it is played, so switching it off also silences beeps that are already
 * waiting.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Game
{
    class Beeper
    {
        const byte BEEP_ACKNOWLEDGE = 1;
        const byte BEEP_MESSAGE = 2;
        const byte BEEP_ERROR = 3;

        public bool running = true;
        public bool on;

        ConcurrentQueue<byte> beeps = new ConcurrentQueue<byte>();

        //Public

        public void BeepAcknowledge()
        {
            Queue(BEEP_ACKNOWLEDGE);
        }

        public void BeepMessage()
        {
            Queue(BEEP_MESSAGE);
        }

        public void BeepError()
        {
            Queue(BEEP_ERROR);
        }

        public void Start()
        {
            // Polls rather than blocks: an empty queue costs a 10 ms sleep, so a queued beep
            // starts within about that long, and clearing running ends the loop once the current
            // beep is done.
            while (running)
            {
                byte beep;
                if (beeps.TryDequeue(out beep))
                {
                    Play(beep);
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
        }

        //Local

        void Queue(byte beep)
        {
            if (on)
            {
                beeps.Enqueue(beep);
            }
        }

        //Each beep is told apart by its pitch on Windows and by its number of bells on a terminal
        void Play(byte beep)
        {
            if (!on)
            {
                return;
            }
            if (ProgramUtil.isWindows)
            {
                switch (beep)
                {
                    case BEEP_ACKNOWLEDGE:
                        Console.Beep(880, 60);
                        break;
                    case BEEP_MESSAGE:
                        Console.Beep(660, 60);
                        break;
                    // Covers BEEP_ERROR and any other value with a low, longer tone.
                    default:
                        Console.Beep(220, 200);
                        break;
                }
            }
            else
            {
                // Bells are 120 ms apart, so an error keeps this thread busy for about 360 ms.
                for (int i = 0; i < beep; i++)
                {
                    Console.Out.Write('\a');
                    Console.Out.Flush();
                    Thread.Sleep(120);
                }
            }
        }
    }
}
