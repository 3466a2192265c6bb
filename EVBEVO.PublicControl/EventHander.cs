/*
 * Declares a handler that receives a parent id as a string.
 */
using System;



namespace EVBEVO.PublicControl

{

    public delegate void EndDishTypeClickHandler(String parentId);



}
