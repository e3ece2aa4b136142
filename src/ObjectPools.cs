/*
 * Concrete pool types, one per pooled component. Assets registers one asset of each type, named
 * after the type and holding its prefab.
 */
using RenvaTra.ObjectPooling;

public class BallAppearancePool : ObjectPool<BallAppearance> { }
public class PlayerAppearancePool : ObjectPool<PlayerAppearance> { }
public class OpponentAppearancePool : ObjectPool<OpponentAppearance> { }
public class GoalkeeperAppearancePool : ObjectPool<GoalkeeperAppearance> { }
public class NodeGraphicsPool : ObjectPool<GridNodeGraphics> { }
public class InteractionArrowPool : ObjectPool<InteractionArrow> { }
