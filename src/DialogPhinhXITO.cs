/// <summary>
/// A pot's chip stack and amount on the Xì tố table, the same as on the Poker table.
/// </summary>
public class DialogPhinhXITO : DialogPhinhPOKER
{
}
