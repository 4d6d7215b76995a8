/*
 * Holds the three vertex indices of one triangle; Set writes all three together.
 */
namespace torbelix
{
    public struct Face
    {

        public int A, B, C;


        public void Set(int a, int b, int c)
        {
            A = a;
            B = b;
            C = c;
        }

    }
}
