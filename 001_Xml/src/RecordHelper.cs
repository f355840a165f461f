/*
 * Type of Ground's unused m_recordHelper field; nothing is recorded through it.
 */
public class RecordHelper
{
}
