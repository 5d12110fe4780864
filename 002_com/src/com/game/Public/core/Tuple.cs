/*
 * Small generic value types that hold one to four items in public mutable fields, each set through
 * a positional constructor. Being structs, they are copied on assignment and when passed as
 * arguments, so changing a field on a copy leaves the original unchanged.
 */
namespace com.game.Public.core
{
    public struct Tuple<T1>
    {
        
        public T1 item1;

        public Tuple(T1 a)
        {
            item1 = a;
        }
    }

    public struct Tuple<T1, T2>
    {

        public T1 item1;
        public T2 item2;

        public Tuple(T1 a, T2 b)
        {
            item1 = a;
            item2 = b;
        }
    }

    public struct Tuple<T1, T2, T3>
    {

        public T1 item1;
        public T2 item2;
        public T3 item3;

        public Tuple(T1 a, T2 b, T3 c)
        {
            item1 = a;
            item2 = b;
            item3 = c;
        }
    }

    public struct Tuple<T1, T2, T3, T4>
    {

        public T1 item1;
        public T2 item2;
        public T3 item3;
        public T4 item4;

        public Tuple(T1 a, T2 b, T3 c, T4 d)
        {
            item1 = a;
            item2 = b;
            item3 = c;
            item4 = d;
        }
    }
}
