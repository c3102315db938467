/*
 * Lazy per-type component singleton with no locking. OnDestroy clears the stored instance, so the
 * next access finds or creates one; subclasses that override OnDestroy should call the base
 * method.
 */
using UnityEngine;
namespace Welletec.Singleton{
	public abstract class SingletonMono<T> : MonoBehaviour, ISingleton where T : SingletonMono<T>
	{
		protected static T mInstance;

		protected SingletonMono () {
		}

		public static T Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = SingletonCreator.CreateSingletonMono<T> ();
				}
				return mInstance;
			}
		}
		public virtual void OnSingletonInit(){}

		protected virtual void OnDestroy()
		{
			mInstance = null;
		}
	}
}
