/*
 * Binds a Java review listener that receives one int to .NET. IReviewListenerInvoker lets managed
 * code call a Java implementation by caching the runtime class and method ID. Its static handler
 * routes Java calls to a managed implementation. IReviewListenerImplementor exposes a .NET Handler
 * to Java and raises it with ReviewEventArgs for every onReview call.
 */
using System;
using Android.Runtime;

namespace Zendedor.Com.Fivestarslibrary
{
    [global::Android.Runtime.Register("zendedor/com/fivestarslibrary/ReviewListener", "", "Zendedor.Com.Fivestarslibrary.IReviewListenerInvoker")]
    public interface IReviewListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
        [global::Android.Runtime.Register("onReview", "(I)V", "GetOnReview_IHandler:Zendedor.Com.Fivestarslibrary.IReviewListenerInvoker, FiveStarsRate-Xamarin")]
        void OnReview(int p0);
    }

    [global::Android.Runtime.Register("zendedor/com/fivestarslibrary/ReviewListener", DoNotGenerateAcw=true)]
    internal class IReviewListenerInvoker : global::Java.Lang.Object, IReviewListener
    {
        /// <summary>
        /// Shared peer-member table for the Java interface; java_class_ref and ThresholdType both
        /// read from it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("zendedor/com/fivestarslibrary/ReviewListener", typeof(IReviewListenerInvoker));

        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Returns the class of the wrapped instance, taken in the constructor, not the interface
        /// class in _members.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        IntPtr class_ref;

        public static IReviewListener GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IReviewListener>(handle, transfer);
        }

        /// <summary>
        /// Throws before any base construction when the object's class is not an instance of the
        /// Java interface; the message names that object's class.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "zendedor.com.fivestarslibrary.ReviewListener"));
            return handle;
        }

        /// <summary>
        /// The reference is cleared after release, so a second call does not delete it again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The local class reference is kept only long enough to create a global one, which stays
        /// valid across JNI frames until Dispose.
        /// </summary>
        public IReviewListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_onReview_I;

        /// <summary>
        /// Lazily wraps n_OnReview_I once and returns the cached delegate on later calls.
        /// </summary>
        static Delegate GetOnReview_IHandler()
        {
            if (cb_onReview_I == null)
                cb_onReview_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_OnReview_I));
            return cb_onReview_I;
        }

        /// <summary>
        /// The caller keeps its reference (DoNotTransfer); the resolved managed object receives the
        /// same int, for example 4 arrives as OnReview(4).
        /// </summary>
        static void n_OnReview_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<IReviewListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnReview(p0);
        }

        IntPtr id_onReview_I;

        /// <summary>
        /// On the first call, GetMethodID resolves onReview with signature (I)V; later calls reuse
        /// id_onReview_I and pass the int in a stack array of one JValue.
        /// </summary>
        public unsafe void OnReview(int p0)
        {
            if (id_onReview_I == IntPtr.Zero)
                id_onReview_I = JNIEnv.GetMethodID(class_ref, "onReview", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(Handle, id_onReview_I, __args);
        }
    }

    [global::Android.Runtime.Register("mono/zendedor/com/fivestarslibrary/ReviewListenerImplementor")]
    internal sealed class IReviewListenerImplementor : global::Java.Lang.Object, IReviewListener
    {
        object sender;

        /// <summary>
        /// sender is stored after FinishCreateInstance, and it becomes the sender of every raised
        /// event.
        /// </summary>
        public IReviewListenerImplementor(object sender)
            : base(JNIEnv.StartCreateInstance("mono/zendedor/com/fivestarslibrary/ReviewListenerImplementor", "()V", Array.Empty<JValue>()), JniHandleOwnership.TransferLocalRef)
        {
            JNIEnv.FinishCreateInstance(Handle, "()V", Array.Empty<JValue>());
            this.sender = sender;
        }

        /// <summary>
        /// Null until subscribed; while null, OnReview returns without effect.
        /// </summary>
        public EventHandler<ReviewEventArgs>? Handler;

        public void OnReview(int p0)
        {
            var __h = Handler;
            if (__h != null)
                __h(sender, new ReviewEventArgs(p0));
        }

        /// <summary>
        /// True when no handler is attached to the given implementor.
        /// </summary>
        internal static bool __IsEmpty(IReviewListenerImplementor value)
        {
            return value.Handler == null;
        }
    }

    /// <summary>
    /// Holds the int received from onReview, read through P0.
    /// </summary>
    public class ReviewEventArgs : EventArgs
    {
        int p0;
		
        public ReviewEventArgs (int p0)
        {
            this.p0 = p0;
        }

        public int P0
        {
            get { return p0; }
        }
    }
}
