/*
 * Accumulates received byte arrays so that a consumer can read everything held as one array and
 * later discard a consumed prefix. Each written array is kept in a singly linked list and also
 * copied into a MemoryStream; Clear trims the list from the front and rebuilds the stream from
 * what remains.
 */
using System;
using System.IO;

namespace jabber.protocol {
    /// <summary>
    /// Buffers data until parts can be Clear()ed off the beginning and accessed as a whole array.
    /// </summary>
    public class BufferAggregate {
        private class BufNode {
            public byte[] buf;
            public BufNode next = null;
        };

        private MemoryStream m_stream = new MemoryStream();
        private BufNode m_head = null, m_tail = null;

        /// <summary>
        /// The array is kept by reference in the list, so later changes to it by the caller would
        /// show up when Clear rebuilds the stream.
        /// </summary>
        public void Write(byte[] buf) {
            m_stream.Write(buf, 0, buf.Length);

            if (m_tail == null) {
                m_head = m_tail = new BufNode();
                m_head.buf = buf;
            }
            else {
                BufNode bn = new BufNode();
                bn.buf = buf;
                m_tail.next = bn;
                m_tail = bn;
            }
        }

        public byte[] GetBuffer() {
            return m_stream.ToArray();
        }

        /// <summary>
        /// Drops the first offset bytes. With chunks of 3 and 4 bytes, Clear(5) skips the first
        /// chunk (total 3), finds 3+4 &gt; 5, sets overflow to 2 and cuts the second chunk to its
        /// last 2 bytes. Clear(3) ends exactly on the first chunk and starts at the second, and an
        /// offset past the end empties everything.
        /// </summary>
        public void Clear(int offset) {
            int totalSize = 0;
            int overflow = -1;

            BufNode bn = null;
            for(bn = m_head; bn != null; bn = bn.next) {
                if (totalSize + bn.buf.Length <= offset) {
                    if (totalSize + bn.buf.Length == offset) {
                        bn = bn.next;
                        break;
                    }
                    totalSize += bn.buf.Length;
                }
                else {
                    overflow = totalSize + bn.buf.Length - offset;
                    break;
                }
            }

            m_head = bn;
            if (m_head == null)
                m_tail = null;

            if (overflow > 0) {
                byte[] newbuf = new byte[overflow];
                Buffer.BlockCopy(m_head.buf, m_head.buf.Length-overflow, newbuf, 0, overflow);
                m_head.buf = newbuf;
            }

            // The stream is rebuilt from the remaining chunks so that GetBuffer matches the list.
            m_stream.SetLength(0);

            for(bn = m_head; bn != null; bn = bn.next) {
                m_stream.Write(bn.buf, 0, bn.buf.Length);
            }
        }

        public override String ToString() {
            byte[] buf = GetBuffer();
            // Decodes the whole buffered content as UTF-8.
            return System.Text.Encoding.UTF8.GetString(buf, 0, buf.Length);
        }
    }
}
