/// <summary>
/// Base for game modules: Init stores the manager, GetModule reaches other modules through it, and
/// subclasses supply LoadConfig and InitEvent.
/// </summary>
public abstract class GameModule {
    private GameModuleManager m_manager;
    public abstract void LoadConfig();
    public abstract void InitEvent();
    protected GameModule(){}
    public void Init(GameModuleManager manager)
    {
        m_manager = manager;
    }
    public T GetModule<T>() where T : GameModule
    {
        return m_manager.GetModule<T>();
    }
}
