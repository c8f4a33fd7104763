Axis_Mode
0
