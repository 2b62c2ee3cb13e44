// Stand-in for the renderer's camera image effects that settingsManager switches on and off. Each is a plain Behaviour: nothing is drawn.
using UnityEngine;

public class FastBloom : Behaviour { }
public class SunShafts : Behaviour { }
public class DepthOfFieldScatter : Behaviour { }
public class ContrastStretchEffect : Behaviour { }
public class ScreenOverlay : Behaviour { }
public class NoiseAndGrain : Behaviour { }
