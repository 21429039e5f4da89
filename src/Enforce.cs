using UnityEngine;

static class Enforce
{
	/*
	 * Checks that the given argument is not null.  This method is used primarily for parameter checking
	 * in public methods.
	 * 
	 * description: A description for the argument, used in the error logged if argument is null.
	 * 
	 * return: The original value of argument.
	 * 
	 * If argument is null, an error is logged with the description added to it.
	 */
	public static T ArgumentNotNull<T>( T argument, string description ) where T : class
	{
		if ( null == argument )
			Debug.LogError( description + " should not be null!" );

		return argument;
	}


}
