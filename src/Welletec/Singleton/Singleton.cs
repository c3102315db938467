/*
 * Lazily creates one instance per subclass T, under a lock, through its parameterless constructor.
 * Dispose clears the stored instance, so the next Instance access builds a new one.
 */
using System;
using UnityEngine;
namespace Welletec.Singleton{
	public abstract class Singleton<T> : ISingleton where T : Singleton<T>
	{
		protected static T mInstance = null;
		private static  System.Object mLock=new System.Object ();
		protected Singleton() { }

		public static T Instance
		{
			get
			{
				lock (mLock) {
					if (mInstance == null) {
						mInstance = SingletonCreator.CreateSingleton <T> ();
					}
				}
				return mInstance;
			}
		}
		public virtual void Dispose()
		{
			mInstance = null;
		}
		public virtual void OnSingletonInit(){}

	}
}
