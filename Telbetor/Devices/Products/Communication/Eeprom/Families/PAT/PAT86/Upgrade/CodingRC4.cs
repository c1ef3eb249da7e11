/*
 * Produces an RC4 keystream: the constructor runs key scheduling over a 256-byte permutation, and
 * each Output call advances the state and returns the next byte from 0 to 255. Because the state
 * changes on every call, one instance yields one sequence; any two instances built with the same
 * key and starting indices yield the same sequence.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade
{
    // metoda szyfrowania rc4
    public class CodingRc4
    {
        private byte[] _arrayS = new byte[256];
        private int _indexRandomValue1;
        private int _indexRandomValue2;

        public CodingRc4(byte[] key, int indexRandomValue1, int indexRandomValue2)
        {
            int i;
            for (i = 0; i < _arrayS.Length; i++)
            {
                _arrayS[i] = (byte) i;
            }
            int j;
            for (i = j = 0; i < _arrayS.Length; i++)
            {
                // The key repeats cyclically over the 256 steps, so an empty key throws
                // DivideByZeroException.
                j = (j + key[i%key.Length] + _arrayS[i]) & 255;
                Swap(i, j);
            }
            // The two indices start from the given values instead of always zero, and both must
            // match on both sides for the streams to line up.
            _indexRandomValue1 = indexRandomValue1;
            _indexRandomValue2 = indexRandomValue2;
        }

        public int Output()
        {
            // The first index is advanced before use, so a start of 0 reads position 1 first.
            _indexRandomValue1 = ((_indexRandomValue1 + 1) & 255);
            _indexRandomValue2 = ((_indexRandomValue2 + _arrayS[_indexRandomValue1]) & 255);
            Swap(_indexRandomValue1, _indexRandomValue2);
            return _arrayS[(_arrayS[_indexRandomValue1] + _arrayS[_indexRandomValue2]) & 255];
        }

        private void Swap(int x, int y)
        {
            byte tmp = _arrayS[x];
            _arrayS[x] = _arrayS[y];
            _arrayS[y] = tmp;
        }
    }
}
