// Stand-in for the Java side of com.brirobex.omfm.utils.OneMoreFabUtils: its Direction enum.
namespace Java.Side.Omfm
{
    public static class OneMoreFabUtils
    {
        public sealed class Direction
        {
            public static readonly Direction EXPANDED = new Direction("EXPANDED");
            public static readonly Direction COLLAPSED = new Direction("COLLAPSED");

            private readonly string name;

            private Direction(string name)
            {
                this.name = name;
            }

            public override string ToString() => name;
        }
    }
}
