/*
 * Lazily created, lock-guarded singleton holding precomputed per-channel weight products, so each
 * gray level costs three lookups, two additions and a shift.
 */
namespace Talretec.Common.Effect
{
    public class GrayscaleTable
    {
        static private GrayscaleTable instance;
        static public GrayscaleTable Instance
        {
            get
            {
                lock( thisLock )
                {
                    if( instance == null )
                        instance = new GrayscaleTable();

                    return instance;
                }
            }
        }


        private int[] m_R = new int[ 256 ];
        private int[] m_G = new int[ 256 ];
        private int[] m_B = new int[ 256 ];

        private GrayscaleTable()
        {
            // The three weights sum to 1024, so shifting the weighted sum right by 10 gives a
            // weighted average in 0..255; e.g. white 255,255,255 gives 255*1024 >> 10 = 255.
            for( int i = 0; i < 256; i++ )
            {
                m_R[ i ] = ( i * 218 );
                m_G[ i ] = ( i * 732 );
                m_B[ i ] = ( i * 74 );
            }
        }


        public byte GetAt( byte r, byte g, byte b )
        {
            return (byte) ( ( m_R[ r ] + m_G[ g ] + m_B[ b ] ) >> 10 );
        }


        static private readonly object thisLock = new object();
        
    }
}
