// Stand-in for the LanneDex CrossFire client's custom-control framework
// (LanneDex.CrossFire.Client.CustomControlClientFramework), as the ITV2 personnel tab (052) uses it: a client
// component, registered by name, whose edit control the client adds as a tab to another object's editor
// (here the personnel editor, which hands the control the personnel record as its DataObject).
using LanneDex.CrossFire.Client.ClientComponentsFramework;

namespace LanneDex.CrossFire.Client.CustomControlClientFramework
{
    /// <summary>Base of a custom-control client component: its [ClientComponentEditUI] property builds the
    /// tab's control.</summary>
    public class CustomControlBaseClientComponent : PlatformClientComponent
    {
    }
}
