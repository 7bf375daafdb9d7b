namespace GCAplicacionWeb {
    
    
    public partial class ViewSwitcher {
    }
}
