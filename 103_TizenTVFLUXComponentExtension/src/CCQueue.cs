/*
 * A fixed ring buffer of 1024 slots, where producers add at e and consumers take from s. Items go
 * in by Put, or by Alloc filling the slot at e in place and Release then publishing it. When sync
 * is on, each publish releases the semaphore and Get waits on it, so Get blocks until an item is
 * published. Data reads the head without waiting or checking for empty.
 */
using System.Threading;

namespace Tizen.TV.FLUX.Component.Extension
{
    class CCQueue<T>
    {
        Semaphore sem = new Semaphore(0, 1024);
        public int s;
        public int e;
        public T[] reqQueue;
        private int max;
        private bool m_sync;

        public delegate void DelegateSet(ref T data);

        public CCQueue(bool sync = true)
        {
            max = 1024;
            reqQueue = new T[max];
            this.s = e = 0;
            this.m_sync = sync;
        }

        ~CCQueue()
        {
        }

        public int Count()
        {
            if (s == e)
            {
                return 0;
            }
            else if (s < e)
            {
                return e - s;
            }
            else
            {
                // When e has wrapped behind s, say s 1020 and e 4, the count is 1024 - 1016 = 8.
                return max - (s - e);
            }
        }

        public bool Alloc(DelegateSet delegateSet)
        {
            // The slot is written before Release moves e past it, so Alloc must come before
            // Release.
            delegateSet(ref reqQueue[e]);
            return true;
        }

        public bool Release()
        {
            // One slot always stays empty so that full differs from empty: with s 0 and e 1023,
            // (1023 + 1) % 1024 is 0, so the queue holds at most 1023 items.
            if ((e == max) || (((e + 1) % max) == s))
            {
                return false;
            }
            else
            {
                e++;

                if (e == max)
                {
                    e = 0;
                }

                if (m_sync)
                {
                    sem.Release();
                }

                return true;
            }
        }

        public bool Put(T req)
        {
            if ((e == max) || (((e + 1) % max) == s))
            {
                return false;
            }
            else
            {
                reqQueue[e] = req;
                e++;

                if (e == max)
                {
                    e = 0;
                }

                if (m_sync)
                {
                    sem.Release();
                }

                return true;
            }
        }

        public bool Get(ref T req)
        {
            if (m_sync)
            {
                sem.WaitOne();
            }

            if (s == e)
            {
                return false;
            }
            else
            {
                req = reqQueue[s];
                s = (s + 1) % max;

                return true;
            }
        }

        public T Data()
        {
            T d = reqQueue[s];
            s = (s + 1) % max;

            return d;
        }
    }
}
