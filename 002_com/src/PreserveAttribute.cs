/*
 * Marks a class that code stripping must keep.
 */
namespace com.Preserve
{
    public class PreserveAttribute : System.Attribute
    {
    }
}
