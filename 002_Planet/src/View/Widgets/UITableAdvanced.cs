/// <summary>
///     The project's NGUI table; it lays its children out as UITable.
/// </summary>
public class UITableAdvanced : UITable
{
}
