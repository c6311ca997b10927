namespace VvmScaffolding
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Hooks a named event on a dependency object by reflection and turns each raise into a command
	/// execution.
	/// </summary>
	public class Executor<T>
	{
		#region Get And Set
		/// <summary>
		/// set CommandGetter of a target.
		/// In fact, it it a delegate defined outside the generic class
		/// and allowed to be an delegate for multiple dependency objects.
		/// </summary>
		public GetCommandDelegate CommandGetter { set { commandGetter = value; } }
		/// <summary>
		/// set ParameterGetter of a target.
		/// In fact, it it a delegate defined outside the generic class
		/// and allowed to be an delegate for multiple dependency objects.
		/// </summary>
		public GetCommandParameterDelegate ParameterGetter { set { parameterGetter = value; } }
		#endregion

		#region fields
		private GetCommandDelegate commandGetter = null;
		private GetCommandParameterDelegate parameterGetter = null;

		private readonly string eventName = null;

		/// <summary>
		/// The events already hooked on each object, with their command getter: the handler reads
		/// the command when the event fires, so one handler serves every later change of it.
		/// </summary>
		private static readonly ConditionalWeakTable<DependencyObject, List<Tuple<string, GetCommandDelegate>>> hookedEvents = new ConditionalWeakTable<DependencyObject, List<Tuple<string, GetCommandDelegate>>>();
		#endregion

		#region constructors
		public Executor(string eName, GetCommandDelegate cmdGetter = null, GetCommandParameterDelegate paramGetter = null)
		{
			parameterGetter = paramGetter;
			commandGetter = cmdGetter;
			eventName = eName;
		}
		#endregion

		#region the Initial Event Handler which add another dynamic event handler
		public void CommandChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs depArgs)
		{
			var hook = Tuple.Create(eventName, commandGetter);
			if (depObj != null && !hookedEvents.GetOrCreateValue(depObj).Contains(hook))
			{
				#region find out if the class defines the event named by eventName
				var type = depObj.GetType();
				// The lookup finds public events only; a missing event is reported in a message
				// box instead of throwing.
				var eventInfo = type.GetEvent(eventName);
				if (eventInfo != null)
				{
					Type aType = eventInfo.EventHandlerType;
					if (aType != null)
					{
						// TheHandler's (object, T) signature must fit the event handler type.
						Delegate anotherH = Delegate.CreateDelegate(aType, this, "TheHandler");
						if (anotherH != null)
						{
							eventInfo.AddEventHandler(depObj, anotherH);
							hookedEvents.GetOrCreateValue(depObj).Add(hook);
						}
					}
				}
				else
				{
					MessageBox.Show(string.Format("missing types for Event [{0}] in [{1}]", eventName, depObj));
				}
				#endregion
			}
		}
		#endregion


		#region event handler which really does the command execution
		/// <summary>
		/// delayed code behind, in effect, a dynamically linked event handle
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">some arguments about the event</param>
		private void TheHandler(object sender, T e)
		{
			var depObj = sender as DependencyObject;

			if (depObj != null)
			{
				// The command and parameter are read at raise time, so later changes to the
				// attached values take effect.
				var cmd = commandGetter != null ? commandGetter(depObj) : null;
				if (cmd != null)
				{
					// Event args that are not RoutedEventArgs arrive as null in the wrapper.
					ParameterWrapper paramObj = new ParameterWrapper(parameterGetter != null ? parameterGetter(depObj) : null, sender, e as RoutedEventArgs);

					ICommandFromEvent aCmdConfigured = cmd as ICommandFromEvent;
					if (aCmdConfigured != null)
					{
						// Commands implementing ICommandFromEvent are checked against CanExecute
						// first; plain commands always execute.
						aCmdConfigured.SmartExecute(paramObj);
					}
					else
					{
						cmd.Execute(paramObj);
					}
				}
			}
		}
		#endregion
	}
}
