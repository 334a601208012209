// Stand-in for MarkupConverter: every file of the dialog imports the namespace, nothing in it is called.
// A namespace of another assembly is only seen through a type, hence the one empty class.
namespace MarkupConverter
{
    internal class Placeholder { }
}
