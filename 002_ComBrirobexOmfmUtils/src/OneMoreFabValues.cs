/*
 * Exposes a Java object of class com/brirobex/omfm/utils/OneMoreFabValues to C# by forwarding
 * every constructor, property accessor and method over JNI. All calls go through the shared static
 * _members table, which resolves each Java method from a "name.signature" key and invokes it
 * nonvirtually on this instance's handle. Primitive values cross directly, while object values
 * travel as JNI handles and come back wrapped in managed peers. No value is cached on the C# side,
 * so each property read is a fresh call into Java and reflects whatever the Java object holds at
 * that moment.
 */
using System;
using Android.Runtime;

namespace Com.Brirobex.Omfm.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']"
	[global::Android.Runtime.Register("com/brirobex/omfm/utils/OneMoreFabValues", DoNotGenerateAcw=true)]
	public sealed class OneMoreFabValues : global::Java.Lang.Object {
		/// <summary>
		/// Handle of the Java class object for this type, taken from the shared member table rather
		/// than looked up again on each use.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the base Java.Lang.Object machinery the member table that every accessor below
		/// uses to resolve and invoke Java methods.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class this wrapper is bound to, so base-class logic can compare it
		/// against the runtime class of the wrapped instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass, the C# type that _members was built for.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists instead of creating a new Java object;
		/// transfer tells the base class whether this wrapper takes ownership of the reference or
		/// only borrows it.
		/// </summary>
		internal OneMoreFabValues (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/constructor[@name='OneMoreFabValues' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe OneMoreFabValues (global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI descriptor of the Java constructor: one android.content.Context argument and a
			// void return, as "(...)V" always denotes for constructors.
			const string __id = "(Landroid/content/Context;)V";

			// If a handle is already bound at this point, the Java side exists and this
			// constructor returns without building a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// One stack slot per Java argument. The buffer lives only for this call, so it is
			// never kept past the return.
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null context is passed to Java as a zero handle, which Java receives as null.
			__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : context.Handle);
			// StartCreateInstance produces the Java instance reference for the runtime type from
			// GetType(), so the same path serves this class's own type.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			// Binds that reference to this wrapper and takes over the local reference, so the
			// wrapper owns it from here on. This must happen before FinishCreateInstance, which
			// receives this wrapper.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction of the Java object with the same descriptor and arguments
			// used to start it.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps the managed context reachable until the JNI calls above are done, so its
			// handle cannot be released while Java is still using it.
			GC.KeepAlive (context);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getChildElevation' and count(parameter)=0]"
		public unsafe float ChildElevation {
			// Read-only. The descriptor "()F" means no arguments and a Java float result.
			[global::Android.Runtime.Register ("getChildElevation", "()F", "GetGetChildElevationHandler")]
			get {
				const string __id = "getChildElevation.()F";
				// A Java float maps to C# float (Single). The null argument pointer is allowed
				// because the method takes no parameters.
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getCloseOnClick' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setCloseOnClick' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public unsafe bool CloseOnClick {
			// Getter uses descriptor "()Z", a Java boolean result.
			[global::Android.Runtime.Register ("getCloseOnClick", "()Z", "GetGetCloseOnClickHandler")]
			get {
				const string __id = "getCloseOnClick.()Z";
				// The jboolean result comes back as a C# bool. Each read calls into Java again,
				// with no cached copy.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			// Setter uses "(Z)V": one boolean argument, no result.
			[global::Android.Runtime.Register ("setCloseOnClick", "(Z)V", "GetSetCloseOnClick_ZHandler")]
			set {
				const string __id = "setCloseOnClick.(Z)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The bool is packed as a JNI boolean argument in the single stack slot.
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getColorMainButton' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setColorMainButton' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int ColorMainButton {
			// "()I" returns a Java int. Any 32-bit value passes through unchanged, including
			// negatives.
			[global::Android.Runtime.Register ("getColorMainButton", "()I", "GetGetColorMainButtonHandler")]
			get {
				const string __id = "getColorMainButton.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			// "(I)V" passes the int straight to Java. No range check is made on this side, so any
			// limits are whatever the Java setter enforces.
			[global::Android.Runtime.Register ("setColorMainButton", "(I)V", "GetSetColorMainButton_IHandler")]
			set {
				const string __id = "setColorMainButton.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getColorSecondaryButtons' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setColorSecondaryButtons' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int ColorSecondaryButtons {
			// Same int getter pattern as ColorMainButton, but for a separate Java field pair.
			[global::Android.Runtime.Register ("getColorSecondaryButtons", "()I", "GetGetColorSecondaryButtonsHandler")]
			get {
				const string __id = "getColorSecondaryButtons.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			// Writes the int through unchanged. Primitive arguments need no GC.KeepAlive because
			// no managed object backs them.
			[global::Android.Runtime.Register ("setColorSecondaryButtons", "(I)V", "GetSetColorSecondaryButtons_IHandler")]
			set {
				const string __id = "setColorSecondaryButtons.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getEnableMainAsAction' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setEnableMainAsAction' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public unsafe bool EnableMainAsAction {
			// Boolean pair read and written through Java exactly like CloseOnClick.
			[global::Android.Runtime.Register ("getEnableMainAsAction", "()Z", "GetGetEnableMainAsActionHandler")]
			get {
				const string __id = "getEnableMainAsAction.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setEnableMainAsAction", "(Z)V", "GetSetEnableMainAsAction_ZHandler")]
			set {
				const string __id = "setEnableMainAsAction.(Z)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getExpandedBackgroundColor' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setExpandedBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int ExpandedBackgroundColor {
			// Int getter. Its value is whatever the Java side stores or computed.
			[global::Android.Runtime.Register ("getExpandedBackgroundColor", "()I", "GetGetExpandedBackgroundColorHandler")]
			get {
				const string __id = "getExpandedBackgroundColor.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			// Forwards the int to the Java setter with no conversion.
			[global::Android.Runtime.Register ("setExpandedBackgroundColor", "(I)V", "GetSetExpandedBackgroundColor_IHandler")]
			set {
				const string __id = "setExpandedBackgroundColor.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getFabSpacing' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setFabSpacing' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int FabSpacing {
			// Adjustable spacing, unlike InitialFabSpacing below, which has only a getter here.
			[global::Android.Runtime.Register ("getFabSpacing", "()I", "GetGetFabSpacingHandler")]
			get {
				const string __id = "getFabSpacing.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			// Setting this leaves InitialFabSpacing untouched on this side. Any link between the
			// two lives in the Java class.
			[global::Android.Runtime.Register ("setFabSpacing", "(I)V", "GetSetFabSpacing_IHandler")]
			set {
				const string __id = "setFabSpacing.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getInflater' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setInflater' and count(parameter)=1 and parameter[1][@type='android.view.MenuInflater']]"
		public unsafe global::Android.Views.MenuInflater Inflater {
			// Descriptor "()Landroid/view/MenuInflater;" returns a Java object reference, not a
			// primitive.
			[global::Android.Runtime.Register ("getInflater", "()Landroid/view/MenuInflater;", "GetGetInflaterHandler")]
			get {
				const string __id = "getInflater.()Landroid/view/MenuInflater;";
				// Wraps the returned local reference in a MenuInflater peer. TransferLocalRef
				// hands ownership of that local reference to GetObject so it is not leaked.
				return global::Java.Lang.Object.GetObject<global::Android.Views.MenuInflater> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Setter that takes an object, so the argument travels as a handle rather than a
			// value.
			[global::Android.Runtime.Register ("setInflater", "(Landroid/view/MenuInflater;)V", "GetSetInflater_Landroid_view_MenuInflater_Handler")]
			set {
				const string __id = "setInflater.(Landroid/view/MenuInflater;)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null inflater is sent as a zero handle, meaning Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				// Keeps the managed wrapper alive until the Java call returns, so its handle stays
				// valid for the whole call.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getInitialFabBottomMargin' and count(parameter)=0]"
		public unsafe int InitialFabBottomMargin {
			// Read-only int. This wrapper offers no way to change it.
			[global::Android.Runtime.Register ("getInitialFabBottomMargin", "()I", "GetGetInitialFabBottomMarginHandler")]
			get {
				const string __id = "getInitialFabBottomMargin.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getInitialFabRightMargin' and count(parameter)=0]"
		public unsafe int InitialFabRightMargin {
			// Read-only, with the same "()I" pattern as InitialFabBottomMargin.
			[global::Android.Runtime.Register ("getInitialFabRightMargin", "()I", "GetGetInitialFabRightMarginHandler")]
			get {
				const string __id = "getInitialFabRightMargin.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getInitialFabSpacing' and count(parameter)=0]"
		public unsafe int InitialFabSpacing {
			// Read-only counterpart to the writable FabSpacing property.
			[global::Android.Runtime.Register ("getInitialFabSpacing", "()I", "GetGetInitialFabSpacingHandler")]
			get {
				const string __id = "getInitialFabSpacing.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getLabelBackgroundColor' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setLabelBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int LabelBackgroundColor {
			// Int pair, read and written without conversion.
			[global::Android.Runtime.Register ("getLabelBackgroundColor", "()I", "GetGetLabelBackgroundColorHandler")]
			get {
				const string __id = "getLabelBackgroundColor.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setLabelBackgroundColor", "(I)V", "GetSetLabelBackgroundColor_IHandler")]
			set {
				const string __id = "setLabelBackgroundColor.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getLabelBackgroundDrawable' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setLabelBackgroundDrawable' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int LabelBackgroundDrawable {
			// Despite its name, this takes and returns an int ("()I" and "(I)V"), not a Drawable
			// object like MainCollapsedDrawable.
			[global::Android.Runtime.Register ("getLabelBackgroundDrawable", "()I", "GetGetLabelBackgroundDrawableHandler")]
			get {
				const string __id = "getLabelBackgroundDrawable.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			// Passes the int through unchanged. This wrapper does not check or interpret it.
			[global::Android.Runtime.Register ("setLabelBackgroundDrawable", "(I)V", "GetSetLabelBackgroundDrawable_IHandler")]
			set {
				const string __id = "setLabelBackgroundDrawable.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getLabelPadding' and count(parameter)=0]"
		public unsafe int LabelPadding {
			// Read-only int.
			[global::Android.Runtime.Register ("getLabelPadding", "()I", "GetGetLabelPaddingHandler")]
			get {
				const string __id = "getLabelPadding.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getLabelSpacing' and count(parameter)=0]"
		public unsafe int LabelSpacing {
			// Read-only int, with no setter on this wrapper.
			[global::Android.Runtime.Register ("getLabelSpacing", "()I", "GetGetLabelSpacingHandler")]
			get {
				const string __id = "getLabelSpacing.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getLabelTextColor' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setLabelTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int LabelTextColor {
			// Int pair with the same shape as LabelBackgroundColor.
			[global::Android.Runtime.Register ("getLabelTextColor", "()I", "GetGetLabelTextColorHandler")]
			get {
				const string __id = "getLabelTextColor.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			// Forwards the int directly, with no conversion on this side.
			[global::Android.Runtime.Register ("setLabelTextColor", "(I)V", "GetSetLabelTextColor_IHandler")]
			set {
				const string __id = "setLabelTextColor.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getMainCollapsedDrawable' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setMainCollapsedDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		public unsafe global::Android.Graphics.Drawables.Drawable MainCollapsedDrawable {
			// Returns a Drawable object reference, wrapped as a managed Drawable peer.
			[global::Android.Runtime.Register ("getMainCollapsedDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetMainCollapsedDrawableHandler")]
			get {
				const string __id = "getMainCollapsedDrawable.()Landroid/graphics/drawable/Drawable;";
				// TransferLocalRef gives the JNI local reference to the new or reused peer, so the
				// caller never has to release it.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setMainCollapsedDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetMainCollapsedDrawable_Landroid_graphics_drawable_Drawable_Handler")]
			set {
				const string __id = "setMainCollapsedDrawable.(Landroid/graphics/drawable/Drawable;)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null drawable is sent as a zero handle, meaning Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				// Keeps the managed drawable reachable until Java has finished with its handle.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getMainExpandedDrawable' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setMainExpandedDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		public unsafe global::Android.Graphics.Drawables.Drawable MainExpandedDrawable {
			// Same object pattern as MainCollapsedDrawable, but for a separate Java getter and
			// setter pair.
			[global::Android.Runtime.Register ("getMainExpandedDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetMainExpandedDrawableHandler")]
			get {
				const string __id = "getMainExpandedDrawable.()Landroid/graphics/drawable/Drawable;";
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setMainExpandedDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetMainExpandedDrawable_Landroid_graphics_drawable_Drawable_Handler")]
			set {
				const string __id = "setMainExpandedDrawable.(Landroid/graphics/drawable/Drawable;)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null value becomes a zero handle, as in the other object setters.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getMainFabSize' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setMainFabSize' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int MainFabSize {
			// Int pair passed through as is.
			[global::Android.Runtime.Register ("getMainFabSize", "()I", "GetGetMainFabSizeHandler")]
			get {
				const string __id = "getMainFabSize.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setMainFabSize", "(I)V", "GetSetMainFabSize_IHandler")]
			set {
				const string __id = "setMainFabSize.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getMaxButtonHeight' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setMaxButtonHeight' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int MaxButtonHeight {
			// Int getter, paired with a setter of descriptor "(I)V".
			[global::Android.Runtime.Register ("getMaxButtonHeight", "()I", "GetGetMaxButtonHeightHandler")]
			get {
				const string __id = "getMaxButtonHeight.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setMaxButtonHeight", "(I)V", "GetSetMaxButtonHeight_IHandler")]
			set {
				const string __id = "setMaxButtonHeight.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getMaxButtonWidth' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setMaxButtonWidth' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int MaxButtonWidth {
			// Int pair that mirrors MaxButtonHeight.
			[global::Android.Runtime.Register ("getMaxButtonWidth", "()I", "GetGetMaxButtonWidthHandler")]
			get {
				const string __id = "getMaxButtonWidth.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setMaxButtonWidth", "(I)V", "GetSetMaxButtonWidth_IHandler")]
			set {
				const string __id = "setMaxButtonWidth.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getOptions' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setOptions' and count(parameter)=1 and parameter[1][@type='android.view.Menu']]"
		public unsafe global::Android.Views.IMenu Options {
			// Returns android.view.Menu wrapped as the IMenu interface type.
			[global::Android.Runtime.Register ("getOptions", "()Landroid/view/Menu;", "GetGetOptionsHandler")]
			get {
				const string __id = "getOptions.()Landroid/view/Menu;";
				// GetObject builds a managed IMenu peer over the returned local reference and
				// takes ownership of it.
				return global::Java.Lang.Object.GetObject<global::Android.Views.IMenu> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setOptions", "(Landroid/view/Menu;)V", "GetSetOptions_Landroid_view_Menu_Handler")]
			set {
				const string __id = "setOptions.(Landroid/view/Menu;)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The cast to Java.Lang.Object means the value must be an instance of a class
				// derived from Java.Lang.Object. A null value skips the cast and becomes a zero
				// handle.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				// Keeps the menu object alive until the call completes.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getRotateMainButton' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setRotateMainButton' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public unsafe bool RotateMainButton {
			// Boolean pair using the "()Z" and "(Z)V" descriptors.
			[global::Android.Runtime.Register ("getRotateMainButton", "()Z", "GetGetRotateMainButtonHandler")]
			get {
				const string __id = "getRotateMainButton.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setRotateMainButton", "(Z)V", "GetSetRotateMainButton_ZHandler")]
			set {
				const string __id = "setRotateMainButton.(Z)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getSecondaryFabSize' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setSecondaryFabSize' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int SecondaryFabSize {
			// Int pair. Its meaning is defined by the Java class.
			[global::Android.Runtime.Register ("getSecondaryFabSize", "()I", "GetGetSecondaryFabSizeHandler")]
			get {
				const string __id = "getSecondaryFabSize.()I";
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setSecondaryFabSize", "(I)V", "GetSetSecondaryFabSize_IHandler")]
			set {
				const string __id = "setSecondaryFabSize.(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='getState' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='setState' and count(parameter)=1 and parameter[1][@type='com.brirobex.omfm.utils.OneMoreFabUtils.Direction']]"
		public unsafe global::Com.Brirobex.Omfm.Utils.OneMoreFabUtils.Direction State {
			// The result type is a nested Java class, written with '$' in the descriptor,
			// OneMoreFabUtils$Direction.
			[global::Android.Runtime.Register ("getState", "()Lcom/brirobex/omfm/utils/OneMoreFabUtils$Direction;", "GetGetStateHandler")]
			get {
				const string __id = "getState.()Lcom/brirobex/omfm/utils/OneMoreFabUtils$Direction;";
				// Wraps the returned reference in a managed Direction peer.
				return global::Java.Lang.Object.GetObject<global::Com.Brirobex.Omfm.Utils.OneMoreFabUtils.Direction> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setState", "(Lcom/brirobex/omfm/utils/OneMoreFabUtils$Direction;)V", "GetSetState_Lcom_brirobex_omfm_utils_OneMoreFabUtils_Direction_Handler")]
			set {
				const string __id = "setState.(Lcom/brirobex/omfm/utils/OneMoreFabUtils$Direction;)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null Direction is sent as a zero handle, meaning Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				// Keeps the managed Direction wrapper reachable until the Java setter returns.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("copy", "(Landroid/content/Context;)Lcom/brirobex/omfm/utils/OneMoreFabValues;", "")]
		public unsafe global::Com.Brirobex.Omfm.Utils.OneMoreFabValues Copy (global::Android.Content.Context context)
		{
			// The descriptor takes a Context and returns another OneMoreFabValues reference, so
			// the result is a separate Java object.
			const string __id = "copy.(Landroid/content/Context;)Lcom/brirobex/omfm/utils/OneMoreFabValues;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : context.Handle);
			// Wraps the returned reference as a OneMoreFabValues peer through GetObject. Ownership
			// of the local reference passes to that peer.
			var __r = global::Java.Lang.Object.GetObject<global::Com.Brirobex.Omfm.Utils.OneMoreFabValues> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			// Context is kept alive until after the Java call and the wrapping, and only then is
			// the result returned.
			GC.KeepAlive (context);
			return __r;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brirobex.omfm.utils']/class[@name='OneMoreFabValues']/method[@name='initializeValues' and count(parameter)=1 and parameter[1][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register ("initializeValues", "(Landroid/util/AttributeSet;)V", "")]
		public unsafe void InitializeValues (global::Android.Util.IAttributeSet attrs)
		{
			// Void Java method taking an android.util.AttributeSet argument.
			const string __id = "initializeValues.(Landroid/util/AttributeSet;)V";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// As with Options, a non-null attrs must be a Java.Lang.Object subclass for the cast
			// to succeed. A null attrs is sent as a zero handle.
			__args [0] = new global::Java.Interop.JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			// Keeps the attribute set reachable until Java has finished reading it.
			GC.KeepAlive (attrs);
		}

		/// <summary>
		/// Shared per-class JNI member table for this Java class name and managed type. Every
		/// instance reuses it to find class and method IDs instead of resolving them again.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/brirobex/omfm/utils/OneMoreFabValues", typeof (OneMoreFabValues));
	}
}
