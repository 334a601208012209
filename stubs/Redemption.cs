// Stand-in for Redemption, a COM library that needs Outlook: the dialog declares fields of these types
// and never uses them, so they are declared here without members.
namespace Redemption
{
    public class RDOSessionClass { }
    public class RDOMail { }
    public class RDOContactItem { }
    public class RDOAppointmentItem { }
    public class RDOTaskItem { }
    public class RDOFolder { }
    public class RDOPstStore { }
}
