/*
 * Managed wrappers for a Java class and for its nested enum Direction. Each type keeps one static
 * JniPeerMembers keyed by its JNI class name, and the overrides hand that object to the
 * Java.Interop runtime, so member lookups and wrapping resolve against the right Java class. Enum
 * constants are not cached: every read of Collapsed or Expanded fetches the Java static field
 * again and wraps the returned reference. Instances come only from existing Java handles, through
 * the (IntPtr, JniHandleOwnership) constructors.
 */
using System;
using Android.Runtime;

namespace Com.Brirobex.Omfm.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabUtils']"
	[global::Android.Runtime.Register ("com/brirobex/omfm/utils/OneMoreFabUtils", DoNotGenerateAcw=true)]
	public partial class OneMoreFabUtils : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabUtils.Direction']"
		[global::Android.Runtime.Register ("com/brirobex/omfm/utils/OneMoreFabUtils$Direction", DoNotGenerateAcw=true)]
		public sealed partial class Direction : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabUtils.Direction']/field[@name='COLLAPSED']"
			[Register ("COLLAPSED")]
			public static global::Com.Brirobex.Omfm.Utils.OneMoreFabUtils.Direction Collapsed {
				get {
					// The id is the field name, a dot, then the field's JNI type signature; the
					// signature must name the nested class with '$', or the field lookup fails.
					const string __id = "COLLAPSED.Lcom/brirobex/omfm/utils/OneMoreFabUtils$Direction;";
					// TransferLocalRef hands ownership of the local reference from the field read
					// to GetObject, which wraps it as a Direction.
					return global::Java.Lang.Object.GetObject<global::Com.Brirobex.Omfm.Utils.OneMoreFabUtils.Direction> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabUtils.Direction']/field[@name='EXPANDED']"
			[Register ("EXPANDED")]
			public static global::Com.Brirobex.Omfm.Utils.OneMoreFabUtils.Direction Expanded {
				get {
					const string __id = "EXPANDED.Lcom/brirobex/omfm/utils/OneMoreFabUtils$Direction;";
					return global::Java.Lang.Object.GetObject<global::Com.Brirobex.Omfm.Utils.OneMoreFabUtils.Direction> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Keyed by the nested class's JNI name; the managed type given here is what
			/// ThresholdType reports.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/brirobex/omfm/utils/OneMoreFabUtils$Direction", typeof (Direction));

			/// <summary>
			/// new hides the base type's class_ref and gives this type's own Java class handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Together with ThresholdType, tells the base class which Java class and managed type
			/// these members were bound for.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only code in this assembly can wrap an existing Java enum object as a
			/// Direction.
			/// </summary>
			internal Direction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/brirobex/omfm/utils/OneMoreFabUtils", typeof (OneMoreFabUtils));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; the ownership value says whether this wrapper takes over
		/// the given reference.
		/// </summary>
		protected OneMoreFabUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
