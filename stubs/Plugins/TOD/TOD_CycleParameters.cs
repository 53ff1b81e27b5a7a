// Stand-in for the Time of Day asset's TOD_CycleParameters: the sky's date and time (starts at 12:00 on 1 January 2000).
using System;

public class TOD_CycleParameters
{
    public DateTime DateTime = new DateTime(2000, 1, 1, 12, 0, 0);
}
