//单例类
public class ControlsBase<T> where T :new() {

	protected static T _instance = default(T);  
	
	//声明线程锁
	private static object _objLock = new object();

	protected ControlsBase() {
	}
	   
	/// <summary>
	/// Resets the shared instance, so the next Instance access builds a fresh T.
	/// </summary>
	public static void Depose()
	{
		_instance = default(T);
	}
	
	//类的静态实例
	public static T Instance
	{
		// Double-checked locking: the outer test skips the lock once an instance exists, and the
		// inner test stops two threads that both saw null from each creating one.
		get
		{                  
			//双重锁定
			if (_instance == null)
			{
				lock (_objLock)
				{
					if (_instance == null)
					{
						_instance = new T();
					}
				}
			}
			return _instance;
		}
	}

}
