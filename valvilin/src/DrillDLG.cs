namespace valvilin;

/// <summary>
/// The settings of the "Drill" toolpath: the depth (Bottom, the Z the holes are drilled to) and the safe
/// clearance the drill starts from: the pencil-trace form with its stock group as the depth.
/// </summary>
public class DrillDLG : PencilTraceDLG
{
    public DrillDLG()
    {
        Stock.Name = Stock.Text = "Depth";
        Stock_To_Leave.Name = "Bottom";
        Stock_To_Leave.Text = "-10";
        label1.Text = "Drill to Z";
        Name = "DrillDLG";
        Text = "Drill";
    }
}
